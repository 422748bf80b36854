/*
 * Handles a colour pickup on the travel map. PickUp records the colour type, opens the colour
 * panel and spawns that colour's particle prefab on the current pet. After half a second the
 * particle flies to a point 100 pixels in from the top-right screen corner over 0.7 seconds. When
 * the flight ends and another 0.5 seconds have passed, TravelMainUI.GetColor receives the type, a
 * sound plays and the particle is destroyed. Update's shrinking move runs only while isMove is
 * true.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

public class TravelColorPicked : MonoBehaviour {

    bool isMove = false;
    int colorType;
    GameObject m_currentPet;

    Vector3 targetPos = new Vector3(900, 680, -100);
    Vector3 speed = Vector3.zero;

	public void PickUp(int type)
    {
        this.colorType = type;
        m_currentPet = TravelMapScene.i.m_currentPetAi.gameObject;

        TravelMainUI.i.OnClickOpenColorBg();
        PlayParticleEffect(type);
    }

	// Update is called once per frame
	void Update () {
        if(isMove) {
            this.transform.Translate(speed * Time.deltaTime * 0.8f, Space.World);

            // Shrinks by 1 unit per second and is clamped at zero.
            this.transform.localScale -= Vector3.one * Time.deltaTime;

            if (this.transform.localScale.x < 0) this.transform.localScale = Vector3.zero;

            if(Vector3.Distance(targetPos, this.transform.position) <= 25) {
                isMove = false;
                Destroy(this.gameObject);
            }
        }
	}

    void PlayParticleEffect(int color)
    {
        // Colour types are 1-based: type 1 uses prefabParticles[0], so the type must be at least 1
        // and within the array.
        GameObject prefabParticle = TravelMapScene.i.prefabParticles[color - 1];

        if (null == prefabParticle) return;

        GameObject particle = UnityTools.Inst(prefabParticle);
        particle.transform.parent = m_currentPet.transform;
        Vector3 eulerAngle = m_currentPet.transform.localEulerAngles;
        eulerAngle.x = 0;
        // Keeps only the pet's y rotation and mirrors it; a pet at 30 degrees gives the particle
        // -30.
        eulerAngle.y *= -1;
        eulerAngle.z = 0;
        particle.transform.localEulerAngles = eulerAngle;
        particle.transform.localPosition = Vector3.zero;
        particle.transform.localScale = Vector3.one;

        StartFly(particle);
    }

    void StartFly(GameObject obj)
    {
        StartCoroutine(IEStartFly(obj));
    }

    IEnumerator IEStartFly(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);

        // Projects the particle to the screen to get its depth, so the converted target lies at
        // the same distance from the camera.
        Vector3 pos = TravelMapScene.i.cameraTrans.GetComponent<Camera>().WorldToScreenPoint(obj.transform.position);
        Vector3 s_pos = new Vector3(Screen.width - 100, Screen.height - 100, pos.z);
        Vector3 targetPos = TravelMapScene.i.cameraTrans.GetComponent<Camera>().ScreenToWorldPoint(s_pos);

        Hashtable hash = new Hashtable();
        hash.Add("position", targetPos);
        hash.Add("time", 0.7f);
        hash.Add("easetype", iTween.EaseType.linear);
        // iTween calls OnFlyComplete by name on this object and passes the particle, so renaming
        // that method breaks the callback.
        hash.Add("oncompletetarget", this.gameObject);
        hash.Add("oncomplete", "OnFlyComplete");
        hash.Add("oncompleteparams", obj);
        iTween.MoveTo(obj, hash);
    }

    void OnFlyComplete(object param)
    {
        DebugTool.LogError("OnFlyComplete!");
        StartCoroutine(WaitAndDestroyParticle(0.5f, param));
    }

    IEnumerator WaitAndDestroyParticle(float t, object param)
    {
        yield return new WaitForSeconds(t);


        TravelMainUI.i.GetColor(colorType);
        AudioFactory.i.PlaySound("Audio/Sound/oncolor", false);
        // Here param is the particle GameObject passed through iTween.
        UnityTools.Destroy(param);
    }

}

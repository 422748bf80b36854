/*
 * Test component that picks random texture names from its inspector arrays and hands them to
 * PetSkin.i.TestInit. It then assigns PetSkin's eye or skin material to each SkinnedMeshRenderer
 * under root.
 */
using UnityEngine;

public class PetSkinTest : MonoBehaviour
{
	private static PetSkinTest _i;
	public static PetSkinTest i
	{
		get
		{
			return _i;
		}
	}
	public Transform root;
	/// <summary>
	/// 皮肤贴图
	/// </summary>
	public Texture[] mainTex;
	/// <summary>
	/// 贴图
	/// </summary>
	public Texture[] blendTex;
	/// <summary>
	/// 眼球贴图
	/// </summary>
	public Texture[] eyeTex;
	/// <summary>
	/// 蒙版贴图
	/// </summary>
	public Texture[] alphas;

	private void InitMat()
	{
		string mainStr = mainTex[Random.Range(0, mainTex.Length)].name;
		// blendTex is replaced with mainTex, so the blend name is drawn from the same textures as
		// the main name and may be the same one.
		blendTex = mainTex;
		string blendStr = blendTex != null ? blendTex[Random.Range(0, blendTex.Length)].name : string.Empty;
		string eyeStr = eyeTex != null ? eyeTex[Random.Range(0, eyeTex.Length)].name : string.Empty;
		int len = alphas.Length;
		string alphaStr = string.Empty;
		// Joins all mask names with underscores; masks a, b and c give a_b_c, and no masks give an
		// empty string.
		for (int i = 0; i < len; i++)
		{
			if (i < len - 1)
				alphaStr += alphas[i].name + "_";
			else
				alphaStr += alphas[i].name;
		}
		PetSkin.i.TestInit(mainStr, blendStr, alphaStr, eyeStr);
	}

	public void OnTestSkin()
	{
		InitMat();
		Debug.Log("OnTestSkin Start");

		var count = root.childCount;
		for (int i = 0; i < count; i++)
		{
			SkinnedMeshRenderer smr = root.GetChild(i).GetComponent<SkinnedMeshRenderer>();
			// Renderers are left alone until PetSkin has both materials. A child whose name
			// contains eyeball gets the eye material, and every other child gets the skin
			// material.
			if (smr != null && PetSkin.i.eyeMat != null && PetSkin.i.skinMat != null)
			{
				if (smr.gameObject.name.Contains("eyeball"))
					smr.material = PetSkin.i.eyeMat;
				else
					smr.material = PetSkin.i.skinMat;
			}
		}
	}
}

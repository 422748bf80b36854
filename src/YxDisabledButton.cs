/*
 * Button that switches between a normal and a disabled look. OnNoClickable sets the disabled text
 * and sprite and turns off the BoxCollider, and Actived restores the normal text, sprite and
 * collider. Init stores the two texts. With runOnce, a click disables the button before
 * callBackClick's method is sent the game object. InitNoClickable disables the button at Awake.
 */
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class YxDisabledButton : UIButton
{
    //默认sprite name
    public string normalSprName;
    public string disabledSprName;
    //是否在初始化时置为NoClickble
    public bool InitNoClickable;

    public bool runOnce = true; //只执行一次不可点击状态

    public EventDelegate callBackClick;
    private string normalWord;
    private string disabledWord;
    // Use this for initialization
    void Awake()
    {
        if (InitNoClickable)
        {
            OnNoClickable();
        }
    }

    public void Init(string normalWord, string disabledWord)
    {
        this.normalWord = normalWord;
        this.disabledWord = disabledWord;
    }
    public void OnClick()
    {
        // Disabled before the callback runs, so a quick second tap finds no collider.
        if (runOnce)
        {
            OnNoClickable();
        }

        // The callback needs both a method name and a target; a missing receiver is ignored.
        if (callBackClick != null && !CommonUtils.IsEmpty(callBackClick.methodName) && callBackClick.target != null)
        {
            callBackClick.target.SendMessage(callBackClick.methodName, this.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

	#region public function

	public void OnNoClickable(){
		GameTool.SetBtnText (gameObject, disabledWord);
		GameTool.InitBtnSprName (gameObject, disabledSprName);
		BoxCollider collider = GetComponent<BoxCollider>();
		if (collider != null) {
			collider.enabled = false;
		}
		
	}
	public void UseNormalSpr(){
		GameTool.InitBtnSprName (gameObject, normalSprName);

	}
	/// <summary>
	/// 激活
	/// </summary>
	public void Actived(){
		GameTool.SetBtnText (gameObject, normalWord);
		GameTool.InitBtnSprName (gameObject, normalSprName);
		BoxCollider collider = GetComponent<BoxCollider>();
		if (collider != null) {
			collider.enabled = true;
		}
	}
	#endregion
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}

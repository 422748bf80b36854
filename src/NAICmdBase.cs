using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game;
using UnityEngine;

/// <summary>
/// One pet behaviour command; the Start, Loop and End hooks are called by the AI flow and do
/// nothing unless overridden.
/// </summary>
public class NAICmdBase
{
    /// <summary>
    /// 行为
    /// </summary>
    public string behavior;

    /// <summary>
    /// 当前宠物
    /// </summary>
    public NNPetAI pet;

    /// <summary>
    ///- 如果是交互行为，则使用该参数，表明交互对象
    /// </summary>
    public NNPetAI tarPet;

    /// <summary>
    /// 当前参数配置
    /// </summary>
    public NPetAIParam curParam;

    /// <summary>
    /// Untyped payload whose meaning depends on the subclass, such as a bowl or an object array.
    /// </summary>
    public object target;

    public Transform targetTf;

    #region Callback

    /// <summary>
    /// Plays this command's behaviour on its own pet.
    /// </summary>
    public void PlayBehvior(NAICallbackDelegate callback = null, object param = null)
    {
        NAIUtils.PlayBehavior(pet, behavior, callback, param);
    }

    /// <summary>
    /// 行为开始时
    /// </summary>
    /// <param name="param"></param>
    public virtual void StartAction(NAICallbackDelegateParam param)
    {
    }

    /// <summary>
    /// 行为循环中时
    /// </summary>
    /// <param name="param"></param>
    public virtual void LoopAction(NAICallbackDelegateParam param)
    {
    }

    /// <summary>
    /// 行为结束时
    /// </summary>
    /// <param name="param"></param>
    public virtual void EndAction(NAICallbackDelegateParam param)
    {
    }

    /// <summary>
    /// 动画开始时
    /// </summary>
    /// <param name="param"></param>
    public virtual void StartAnim(NAICallbackDelegateParam param)
    {
    }

    /// <summary>
    /// 动画循环时
    /// </summary>
    /// <param name="param"></param>
    public virtual void LoopAnim(NAICallbackDelegateParam param)
    {
    }

    /// <summary>
    /// 动画执行结束时
    /// </summary>
    /// <param name="param"></param>
    public virtual void EndAnim(NAICallbackDelegateParam param)
    {
    }

    /// <summary>
    /// 动作开始时
    /// </summary>
    /// <param name="param"></param>
    public virtual void StartBehavior(NAICallbackDelegateParam param)
    {
    }

    /// <summary>
    /// 动作循环执行时
    /// </summary>
    /// <param name="param"></param>
    public virtual void LoopBehavior(NAICallbackDelegateParam param)
    {
    }

    /// <summary>
    /// 动作执行结束时
    /// </summary>
    /// <param name="param"></param>
    public virtual void EndBehavior(NAICallbackDelegateParam param)
    {
    }

    /// <summary>
    /// 状态开始时
    /// </summary>
    /// <param name="param"></param>
    public virtual void StartState(NAICallbackDelegateParam param)
    {
    }

    /// <summary>
    /// 状态循环时
    /// </summary>
    /// <param name="param"></param>
    public virtual void LoopState(NAICallbackDelegateParam param)
    {
    }

    /// <summary>
    /// 状态结束时
    /// </summary>
    /// <param name="param"></param>
    public virtual void EndState(NAICallbackDelegateParam param)
    {
    }

    /// <summary>
    /// 当被终止时
    /// </summary>
    /// <param name="param"></param>
    public virtual void Interrupt(NAICallbackDelegateParam param)
    {
    }

    /// <summary>
    /// 等待完成
    /// </summary>
    public virtual void WaitInvokeCallback()
    {
    }

    #endregion
}

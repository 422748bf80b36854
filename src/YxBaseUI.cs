/*
 * Abstract base for UI MonoBehaviours. It reaches the logic and DTO managers through GameBridge
 * and fetches logic objects by type through GetLogic. It also offers empty virtual hooks for
 * refreshing from a DTO, clearing data and reapplying language, which subclasses can override.
 */
using Com.Zalsafen.Common.Logic;


using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Manager;

public abstract class YxBaseUI : MonoBehaviour
{
	#region 初始化状态

	public bool IsAwaked = false; //Awake是否执行过.

    public bool IsStarted = false;//Start是否执行过.

	#endregion

	#region 扩展方法

    #region 常用属性

    private LogicMgr logicMgr
    {
        get
        {
            return GameBridge.logicMgr;
        }
    }

    protected DtoMgr dtoMgr
    {
        get
        {
            return GameBridge.dtoMgr;
        }
    }

    #endregion

    public T GetLogic<T>() where T:IBaseLogic
    {
        return this.logicMgr.GetLogic<T>();
    }


    /// <summary>
    /// 刷新界面
    /// </summary>
    public virtual void FreshUI(BaseDto dto)
    { }

    /// <summary>
    /// 清空数据
    /// </summary>
    public virtual void GC()
    {
    }

    /// <summary>
    /// 刷新语言包
    /// </summary>
    public virtual void FreshLanguage()
    {
    }

	#endregion  
}

/*
 * Keeps the last awakened instance in a static field for global access. GC destroys this whole
 * game object through GameTool.
 */
using System;
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;

public class LogoUI :YxBaseUI {

    #region [系统方法]

    static LogoUI _i;

	#region Props
    public static LogoUI i
    {
        get
        {
            return _i;
        }
    }
    #endregion
    void Awake()
    {
        _i = this;
    }

    public void GC()
    {
        GameTool.Destroy(this.gameObject);
    }
	#endregion
}

/*
 * Declares three callback delegates: one receives DownLoadData, the other two an untyped object.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

public delegate void DownLoadCallBack( DownLoadData data );

public delegate void CloseCallBack( object param );

public delegate void BtnClickCallBack( object obj );

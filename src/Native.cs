/*
 * Singleton with helpers for copying a chosen image into app storage and showing it on a model.
 * GetStoragePath builds the storage root under Unity's temporary cache path. ChooseOk takes an
 * object array of source path, Transform and BagItem. It replaces any earlier copy at the item's
 * relative path, copies the source file there, then loads the source as a texture. OnTextureGeted
 * puts that texture on the Transform's renderer.
 */
using UnityEngine;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using System.IO;

public class Native {

    static string ex_path = string.Empty;
    private static Native _i;
    public static Native i
    {
        get
        {
            if (_i == null)
            {
                _i = new Native();
            }
            return _i;
        }
    }
    /// <summary>
    /// 获取存贮路径
    /// </summary>
    /// <returns></returns>
    public static string GetStoragePath()
    {
        // ex_path is overwritten on every call. A cache path "/c" gives "/c/YxPets2/".
        ex_path = Application.temporaryCachePath + "/";
        return ex_path + @"YxPets2/";
    }
    /// <summary>
    /// 选择图片
    /// </summary>
    public void ChooseImg(Transform tf, BagItem item)
    {
        // Writes a log line with the item's key and nothing else.
        DebugTool.Log("[Native.ChooseImg] " + item.key);
    }

    private void ChooseOk(object param)
    {
        // The array must hold path, Transform and BagItem in that order.
        object[] objs = param as object[];
        string path = objs[0] as string;
        Transform tf = objs[1] as Transform;
        BagItem item = objs[2] as BagItem;
        // The item's album path is set before the null check, so it changes even when tf is null.
        string t_path = item.PaintConcatPath;
        item.photoAlbumImgPath = t_path;

        if (tf == null || item.photoAlbumImgPath == null)
        {
            return;
        }

        string savePath = GetStoragePath() + t_path;
        // File.Copy fails when the destination already exists, so an older copy is deleted first.
        if (File.Exists(savePath))
        {
            File.Delete(savePath);
        }
        string fileDirPath = GetStoragePath() + item.PaintConcatDirPath;
        if (!Directory.Exists(fileDirPath))
        {
            Directory.CreateDirectory(fileDirPath);
        }

        File.Copy(path, savePath);

        // The texture is loaded from the original source path, not the copy. tf is passed through
        // as the callback's param.
        UnityTools.GetWWW<Texture>(path, t_path, OnTextureGeted, tf);

    }

    private void OnTextureGeted(string path, string name, object obj, object param)
    {
        Transform tf = param as Transform;

        // Replaces the texture of the renderer's second material, so the renderer needs at least
        // two materials.
        tf.renderer.materials[1].mainTexture = obj as Texture;
    }


}

/*
 * Static helpers for voice data, camera projection, raycasts and hierarchy searches. Recorded
 * float samples are converted to 16-bit shorts and passed through a shared narrow-band Speex
 * encoder or an A-law encoder, with zlib available on the bytes. The Speex and A-law decoders
 * bring the data back to floats scaled to about -1..1. The Speex encoder and decoder are static,
 * so every caller shares their state. The camera helpers all go through
 * GlobalParameters.Instance.ActCamera.camera, and the search helpers walk the transform hierarchy.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Ionic.Zlib;
using NAudio.Codecs;
using System;
using System.IO;

using UnityEngine;

public class GameUtils
{
    #region 压缩
    private static NSpeex.SpeexEncoder speexEnc = new NSpeex.SpeexEncoder(NSpeex.BandMode.Narrow);
    private static NSpeex.SpeexDecoder speexDec = new NSpeex.SpeexDecoder(NSpeex.BandMode.Narrow, true);  //第二个参数是是否认为时域数据目前是否发生数据丢失
    public static int GetRecordFrequency() 
    {
        int rMinFreq = 0;
        int rMaxFreq = 0;
        try
        {
            Microphone.GetDeviceCaps(null, out rMinFreq, out rMaxFreq);
            DebugTool.Log("[VoiceRecorder.OnEnterRecord] minFreq : " + rMinFreq + ", maxFreq : " + rMaxFreq);
        }catch (Exception)
        {
        }

        // If the caps query throws, both values stay 0 and 8000 Hz is returned. Otherwise the
        // device's maximum frequency is used; for example, a range of 8000 to 16000 gives 16000.
        int freq = rMinFreq == 0 && rMaxFreq == 0 ? 8000 : rMaxFreq;
        return freq;
    }

    /// <summary>
    /// 按比例重采样到dst的长度
    /// </summary>
    /// <param name="src"></param>
    /// <param name="dst"></param>
    public static void Resample(float[] src, float[] dst)
    {
        if (src.Length == dst.Length)
        {
            Array.Copy(src, 0, dst, 0, src.Length);
            return;
        }
        // Each output sample copies the nearest source sample, with no interpolation: dst[i] takes
        // src[floor(i * src.Length / dst.Length)]. For example, resampling 4 values into 2 keeps
        // src[0] and src[2].
        var ratio = 1f / dst.Length;
        for (int i = 0; i < dst.Length; i++)
        {
            var index = ratio * i * src.Length;
            dst[i] = src[(int)index];
        }
    }

    /// <summary>
    /// 将float数组转换为short数组
    /// </summary>
    /// <param name="input"></param>
    /// <param name="output"></param>
    public static void ToShortArray(float[] input, short[] output)
    {
        // output may be longer than input; only the first input.Length entries are written.
        if (output.Length < input.Length)
        {
            throw new ArgumentException("in: " + input.Length + ", out: " + output.Length);
        }
        for (int i = 0; i < input.Length; i++)
        {
            // Each sample is scaled by 32767 and clamped, so 0.5 becomes 16383 and 1.5 clamps to
            // 32767.
            output[i] = (short)Mathf.Clamp((int)(input[i] * 32767), short.MinValue, short.MaxValue);
        }
    }

    public static void ToFloatArray(short[] input, float[] output, int length)
    {
        if (output.Length < length ||
            input.Length < length)
        {
            throw new ArgumentException();
        }
        for (int i = 0; i < length; i++)
        {
            output[i] = (float)input[i] / short.MaxValue;
        }
    }

    public static byte[] SpeexCompress(float[] input, int cnt, out int length)
    {
        // Both buffers hold 640 samples per cnt, so an input longer than 640 * cnt makes
        // ToShortArray throw.
        var shorts = new short[640 * cnt];
        var bytes = new byte[640 * cnt];
        ToShortArray(input, shorts);
        // length receives the encoded byte count. The returned array keeps its full 640 * cnt
        // size, so callers need length to know how many bytes are valid.
        length = speexEnc.Encode(shorts, 0, input.Length, bytes, 0, bytes.Length);
        return bytes;
    }
    public static float[] SpeexDecompress(byte[] data, int cnt, int dataLength)
    {
        var output = new float[640 * cnt];
        var shorts = new short[640 * cnt];
        // Only the first dataLength bytes of data are decoded, and then the whole 640 * cnt short
        // buffer is converted to floats.
        speexDec.Decode(data, 0, dataLength, shorts, 0, false);
        ToFloatArray(shorts, output, shorts.Length);
        return output;
    }

    public static byte[] ALawCompress(float[] input)
    {
        var output = new byte[input.Length];
        for (int i = 0; i < input.Length; i++)
        {
            // Uses the same 32767 scaling and clamping as ToShortArray and produces one A-law byte
            // per sample.
            var val = (int)(input[i] * short.MaxValue);
            var shortVal = (short)Mathf.Clamp(val, short.MinValue, short.MaxValue);
            output[i] = ALawEncoder.LinearToALawSample(shortVal);
        }
        return output;
    }

    public static float[] ALawDecompress(byte[] input, int length)
    {
        var output = new float[length];
        for (int i = 0; i < length; i++)
        {
            var val = ALawDecoder.ALawToLinearSample(input[i]);
            output[i] = (float)val / short.MaxValue;
        }
        return output;
    }

    public static byte[] ZlibCompress(byte[] input, int length)
    {
        using (var ms = new System.IO.MemoryStream())
        {
            // The inner using must end before ToArray runs, so that the zlib stream writes its
            // final block into ms.
            using (var input2 = new Ionic.Zlib.ZlibStream(ms, Ionic.Zlib.CompressionMode.Compress, Ionic.Zlib.CompressionLevel.BestCompression))
            {
                input2.Write(input, 0, length);
            }
            return ms.ToArray();
        }
    }

    public static byte[] ZlibDecompress(byte[] input, int length)
    {
        using (var ms = new System.IO.MemoryStream())
        {
            // Compressed bytes written through a decompressing stream come out inflated in ms.
            using (var input2 = new Ionic.Zlib.ZlibStream(ms, Ionic.Zlib.CompressionMode.Decompress, Ionic.Zlib.CompressionLevel.BestCompression))
            {
                input2.Write(input, 0, length);
            }
            return ms.ToArray();
        }
    }
    #endregion

    public static Vector3 GetWorldPosNearCamera(Vector3 pos)
    {
        // Main Camera 中设置的近裁面距离加pos.z
        pos.z = GlobalParameters.Instance.ActCamera.camera.nearClipPlane + pos.z;
        return GlobalParameters.Instance.ActCamera.camera.ScreenToWorldPoint(pos);
    }

    public static Vector3 WorldToScreenPoint(Vector3 pos)
    {
        return GlobalParameters.Instance.ActCamera.camera.WorldToScreenPoint(pos);
    }

    public static Vector3 GetWorldPosition(Vector3 pos)
    {
        return GlobalParameters.Instance.ActCamera.camera.ScreenToWorldPoint(pos);
    }


    public static string GzipUncompressStr(WWW res)
    {
        try
        {
            // On any failure the warning is logged and the raw text is returned, so uncompressed
            // responses also pass through.
            return GZipStream.UncompressString(res.bytes);
        }
        catch (Exception e)
        {
            Debug.LogWarning("[GameUtils.GzipUncompressStr] " + res.text + "\n" + e.Message + e.StackTrace);
            return res.text;
        }
    }

    public static Vector3 GetWorldPosNearScreenCenter()
    {
        Vector3 pos = GlobalParameters.Instance.ActCamera.camera.ScreenToWorldPoint(new Vector3(256, 512, 0));
        if (House.i != null)
        {
            // When a House exists, z is replaced by the mean of ActScope[2] and ActScope[3]; for
            // example, 4 and 10 give 7.
            float zpos = (House.i.ActScope[2] + House.i.ActScope[3]) / 2;

            pos.z = zpos;
        }

        return pos;
    }



    public static Ray GetRay(Vector3 position)
    {
        return GlobalParameters.Instance.ActCamera.camera.ScreenPointToRay(position);
    }

    public static RaycastHit GetCustomRay(Vector3 orgPos, Vector3 direction)
    {
        RaycastHit hit; 
        

        // The bool result of Raycast is ignored, so on a miss the default hit is returned and its
        // collider is null.
        Physics.Raycast(orgPos, direction, out hit);

        return hit;
    }      

    public static Vector3 GetRayPos(Vector3 position)
    {


        Ray ray = GetRay(position);

        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit))
        {
            // A miss returns Vector3.zero. A hit returns the position of the hit collider's
            // transform, not the hit point.
            return Vector3.zero;
        }



        return hit.collider.transform.position;
    }


    /// <summary>
    /// 弹出提示，宠物还需多少时间退出体验
    /// </summary>
    /// <param name="petData"></param>
    public static void AlertPower(string hint, PetData petData)
    {
        TipMgr.i.Confirm(LocalLang.HINT, string.Format(hint, petData.m_NickName), LocalLang.CONFIRM, null, null, LocalLang.CANCEL, null, null, TipLevel.TIP);
    }

    /// <summary>
    /// 设置物体的tag
    /// </summary>
    /// <param name="obj"></param>
    public static void SetGameObjectTagRecursive(GameObject obj, string tag)
    {
        Transform trans = obj.transform;
        trans.gameObject.tag = tag;
        //递归设置子物体tag
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform t = trans.GetChild(i);
            SetGameObjectTagRecursive(t.gameObject, tag);
        }
     
    }

    //向上查找父类包含有T类型的组件的节点
    public static GameObject FindParentByCompent<T>(GameObject obj) where T : Component
    {
        // Checks obj itself first and then each parent in turn. It returns the first object that
        // has a T, or null once the root is passed.
        Transform trans = obj.transform;
        if (trans.GetComponent<T>() != null)
        {
            return trans.gameObject;
        }
        if (trans.parent != null)
        {
            return FindParentByCompent<T>(trans.parent.gameObject);
        }
        return null;
    }


    //向上找父类tag的物体
    public static GameObject FindParentByTag(GameObject obj, string tag)
    {
        Transform trans = obj.transform;
        // Returns null when obj lacks the tag. Otherwise it climbs while the parent also has the
        // tag and returns the top of that unbroken run; for example, tagged A under tagged B under
        // untagged C returns B.
        if (trans.gameObject.CompareTag(tag))
        {
            if (trans.parent == null)
            {
                return trans.gameObject;
            }
            if (trans.parent.gameObject.CompareTag(tag))
            {
                return FindParentByTag(trans.parent.gameObject, tag);
            }
            return trans.gameObject;
        }
        return null;
    }
}

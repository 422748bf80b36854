/*
 * Records the microphone into a one-second looping clip and, each frame, copies newly written
 * samples out in fixed-size chunks. Each chunk is resampled to 640 samples (40 ms at 16000 Hz) and
 * collected in clipList. OnEnterRecord must run first to size the buffers and start the
 * microphone. OnExitRecord stops it and raises OnClipGenerated with the chunk list and the elapsed
 * time.
 */
using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class VoiceRecorder : MonoBehaviour
{
    public delegate void OnClipGeneratedDelegate(List<float[]> list, float clipLen);
    public event OnClipGeneratedDelegate OnClipGenerated;

    /// <summary>
    /// 目标录音频率
    /// </summary>
    public const int TargetFrequency = 16000;

    AudioClip recordClip;
    List<float[]> clipList = new List<float[]>();
    
    //录音数据片段 40ms
    int targetSampleSize = 640;
    //目标录音采码率
    int targetFrequency = 16000;

    //声音clip数据
    float[] clipData;
    //声音长度,从开始录音算起
    float timeTicket;
    //录音时间
    float recordSeconds;

    bool InRecordState;//是否正在录音
    
    int recordFrequency;//录音的采码率
    int recordSampleSize;//录音的采样大小

    //录音片段数据
    float[] sampleBuffer;
    //当前数据段开始采样索引
    int buffIdx;
    //上一次采样点
    int previousPosition;

    /// <summary>
    /// 录音频率
    /// </summary>
    public int Frequency
    {
        get { return targetFrequency; }
        set { targetFrequency = value; }
    }

    public void OnEnterRecord()
    {


        DebugTool.Log("进入录音模式");
        recordFrequency = GameUtils.GetRecordFrequency();
        // Chunk length at the device rate for the same 40 ms; at 44100 Hz, 16000 / 640 = 25, and
        // 44100 / 25 = 1764 samples.
        recordSampleSize = recordFrequency / (targetFrequency / targetSampleSize);

        DebugTool.LogError("-------------------------------------recordFrequency: ", recordFrequency, ", recordSampleSize:", recordSampleSize);

        //初始化
        sampleBuffer = new float[recordSampleSize];

        InRecordState = true;
        timeTicket = 0;
        recordSeconds = 0;
        clipList.Clear();
        buffIdx = 0;
        previousPosition = 0;


        // Looping one-second clip, so the write position wraps back to 0 every recordFrequency
        // samples.
        recordClip = Microphone.Start(null, true, 1, recordFrequency);

        DebugTool.LogError("===============================OnEnterRecord : " + recordClip);

        // Shows a sibling named microphone while recording; OnExitRecord hides it again.
        Transform mircroPhoneTransform = transform.parent.FindChild("microphone");
        if (mircroPhoneTransform != null)
        {
            mircroPhoneTransform.gameObject.SetActive(true);
        }
    }

    public void OnExitRecord()
    {
        DebugTool.Log("退出录音模式");
        Microphone.End(null);
        InRecordState = false;
        DebugTool.Log("1111111111111111112222222222222333333333333333333333333333333  clipList.Count : " + clipList.Count);

        // The event fires even when no chunk was captured, with an empty list and the elapsed
        // time.
        if (clipList.Count == 0)
        {
            if (OnClipGenerated != null)
            {
                OnClipGenerated(clipList, timeTicket);
            }
            timeTicket = 0;
        }
        else
        {
            int size = 0;
            foreach (float[] pc in clipList)
            {
                size += pc.Length;
            }
            if (OnClipGenerated != null)
            {
                OnClipGenerated(clipList, timeTicket);
            }
            timeTicket = 0;
        }

        Transform mircroPhoneTransform = transform.parent.FindChild("microphone");
        if (mircroPhoneTransform != null)
        {
            mircroPhoneTransform.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (InRecordState)
        {
            recordSeconds += RealTime.deltaTime;
            // Elapsed time since OnEnterRecord, passed out as the clip length.
            timeTicket += RealTime.deltaTime;
            int currentPosition = Microphone.GetPosition(null);
            DebugTool.LogError("=============================VoidceRecord Update currentPosition:", currentPosition, ", previousPosition:", previousPosition);

            // A lower position means the microphone wrapped, so the rest of the buffer is read out
            // up to its end before reading resumes at 0.
            if (currentPosition < previousPosition)
            {
                //采样 扔掉
                while (buffIdx < recordFrequency)
                {
                    AddRecode();
                }
                buffIdx = 0;
            }
            previousPosition = currentPosition;

            // Only whole chunks are read; a partial chunk waits for a later frame.
            while (buffIdx + recordSampleSize <= currentPosition)
            {

                AddRecode();
            }
        }
    }

    void AddRecode()
    {
        // Fills sampleBuffer with recordSampleSize samples starting at buffIdx.
        recordClip.GetData(sampleBuffer, buffIdx);
        buffIdx += recordSampleSize;

        //目标录音数据
        float[] pcm = new float[targetSampleSize];
        GameUtils.Resample(sampleBuffer, pcm);
        clipList.Add(pcm);

    }

    public AudioClip RecordClip
    {
        // ChatUI sets this to null after handling OnClipGenerated.
        get { return recordClip; }
        set { recordClip = value; }
    }
}

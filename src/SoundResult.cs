/*
 * Holds one speech recognition result: the word, its average volume, a string status, and the
 * request stamp used to drop stale results. The shorter constructors chain to the full one,
 * leaving either the status null, or the word null with volume 0. No constructor sets
 * requestStamp.
 */
using UnityEngine;

public class SoundResult
{
    public SoundResultType resultType;
    public string recognizedWord;
    public int avgVolume;
    public string recognizedStatus;
    public string requestStamp;

    public SoundResult()
    {
    }

    public SoundResult(SoundResultType resultType, string recognizedWord, int avgVolume)
        : this(resultType, recognizedWord, null, avgVolume)
    {
    }

    public SoundResult(SoundResultType resultType, string recognizedStatus)
        : this(resultType, null, recognizedStatus, 0)
    {
    }

    public SoundResult(SoundResultType resultType, string recognizedWord, string recognizedStatus, int avgVolume)
    {
        this.resultType = resultType;
        this.recognizedWord = recognizedWord;
        this.recognizedStatus = recognizedStatus;
        this.avgVolume = avgVolume;
    }

    public override string ToString()
    {
        return "recognizedWord:" + recognizedWord + ", avgVolume:" + avgVolume + ", recognizedStatus:" + recognizedStatus + ", requestStamp:" + requestStamp;
    }
}

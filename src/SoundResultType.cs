/// <summary>
/// Kind of a speech recognition callback (SoundResult.resultType).
/// </summary>
public enum SoundResultType
{
    // A word heard by the listener (the voice plug-in's "speek" reply).
    SPEEK
}

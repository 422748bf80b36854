/// <summary>
/// Kind of a speech recognition callback (SoundResult.resultType).
/// </summary>
public enum SoundResultType
{
}

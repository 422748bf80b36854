/// <summary>
/// What a practice session trains: a voice command or a drawn gesture.
/// </summary>
public enum TrainType
{
    SOUND = 0,
    GESTURE = 1,
}

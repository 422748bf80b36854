/// <summary>
/// Thought bubble over a pet (ThinkUI).
/// </summary>
public enum ThinkType
{
    Food = 0,
    Water,
    Bath,
    Joy,
    Sick,
    Angry,
    Unhappy,
    Know,
    Perplex,
    QuestionMark,
}

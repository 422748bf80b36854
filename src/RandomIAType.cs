/// <summary>
/// Room object a pet may go and play with at random.
/// </summary>
public enum RandomIAType
{
    None = 0,
    Bed,
    Mattress,
    BathTub,
    Paint,
    Pot,
    LobbyWindow,
    BedDoor,
    BedWindow,
    BathDoor,
    BathWindow,
    YardDoor,
}

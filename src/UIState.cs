/// <summary>
/// Where a sliding panel is: shut, on its way in, shown, on its way out, or waiting to open.
/// </summary>
public enum UIState
{
    Close = 0,
    Opening = 1,
    Open = 2,
    Closing = 3,
    Waiting = 4,
}

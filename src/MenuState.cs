/// <summary>
/// Whether the main menu is folded (None) or opened.
/// </summary>
public enum MenuState
{
    None = 0,
    Open = 1,
}

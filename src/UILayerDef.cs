/// <summary>
/// The interface layers, each under its own camera in UIParent. The names are also the engine's
/// layer names (UIParent looks them up with LayerMask.NameToLayer).
/// </summary>
public enum UILayerDef
{
    None = 0,
    BottomLayer = 1,
    MiddleLayer = 2,
    TopLayer = 3,
    FullScreenLayer = 4,
}

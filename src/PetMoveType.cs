/// <summary>
/// Gait of a pet that moves to a target (the move behaviors yd_walk, yd_sadwalk, yd_jog, yd_run).
/// </summary>
public enum PetMoveType
{
    None = 0,
    Walk,
    SadWalk,
    Jog,
    Run,
    Bite,
}

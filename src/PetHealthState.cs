/// <summary>
/// Health stage (HealthState.GetStage).
/// </summary>
public enum PetHealthState
{
    Invalid = -1,
    Unhealthy = 0,
    OK = 1,
    Healthy = 2,
}

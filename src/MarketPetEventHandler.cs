/// <summary>
/// Overrides nothing, so every event uses the PetEventHandler behaviour.
/// </summary>
public class MarketPetEventHandler : PetEventHandler
{
    public MarketPetEventHandler() : base()
    {

    }

}

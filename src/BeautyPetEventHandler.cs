/// <summary>
/// Overrides nothing, so every event uses the PetEventHandler behaviour.
/// </summary>
public class BeautyPetEventHandler : PetEventHandler
{
    public BeautyPetEventHandler() : base()
    {

    }

}

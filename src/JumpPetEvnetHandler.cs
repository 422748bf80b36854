/// <summary>
/// Overrides nothing, so every event uses the PetEventHandler behaviour.
/// </summary>
public class JumpPetEvnetHandler : PetEventHandler
{
    public JumpPetEvnetHandler() : base()
    {

    }

}

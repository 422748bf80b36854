/// <summary>
/// What a pet may do now, for the AI's pick of a random behavior.
/// </summary>
public class RandomBehavParam
{
    public bool bCanRand;
    public bool bCanJump;
    public bool bCanMove;
    public bool bCanPet2pet;
    public bool bCanPet2human;
    public bool bCanPet2object;
    public bool bCanPet2StaticObject;

    public string Log()
    {
        return "[RandomBehavParam] rand:" + bCanRand + ", jump:" + bCanJump + ", move:" + bCanMove
            + ", p2p:" + bCanPet2pet + ", p2h:" + bCanPet2human + ", p2o:" + bCanPet2object
            + ", p2StaticO:" + bCanPet2StaticObject;
    }
}

/*
 * Maps a place to an AI key and keeps one PlaceAI per key, built the first time that key is asked
 * for. GetAIbyLocation turns the place into a key with GetKeyByLocation, then GetAIByKey returns
 * the cached AI or builds one. A new AI gets its key and a touch handler chosen by the same key,
 * runs Init, and is cached. PlaceAI rebuilds its behavior list from the flags of each update's
 * parameter.
 */
using System.Collections.Generic;

/// <summary>
/// Hands out the random-behavior AI of each place (by AI key, NAIConst.KEY_*), one instance per
/// key, made and initialised on first use.
/// </summary>
public class AIFactory
{
    /// <summary>
    /// The single shared factory; the AI cache belongs to it.
    /// </summary>
    public static AIFactory i = new AIFactory();

    /// <summary>
    /// Entries are never removed, so a key returns the same AI instance for the factory's lifetime.
    /// </summary>
    private Dictionary<string, BaseAI> aiDict = new Dictionary<string, BaseAI>();

    public BaseAI GetAIbyLocation(AILocation loc)
    {
        return GetAIByKey(GetKeyByLocation(loc));
    }

    public BaseAI GetAIByKey(string aiKey)
    {
        // A null key falls back to the base key, so null and KEY_BASE share one instance.
        if (aiKey == null)
        {
            aiKey = NAIConst.KEY_BASE;
        }
        BaseAI ai;
        if (!aiDict.TryGetValue(aiKey, out ai))
        {
            // The key and handler are set before Init. The AI is stored only after Init returns,
            // so if Init throws nothing is cached and the next call builds again.
            ai = new PlaceAI();
            ai.mKey = aiKey;
            ai.mPetEventHandler = NewPetEventHandler(aiKey);
            ai.Init();
            aiDict[aiKey] = ai;
        }
        return ai;
    }

    public static string GetKeyByLocation(AILocation loc)
    {
        // SittingRoom and SittingRoom_Second map to the same key and so share one AI; any place
        // not listed gets the base key.
        switch (loc)
        {
            case AILocation.SittingRoom:
            case AILocation.SittingRoom_Second: return NAIConst.KEY_ROOM;
            case AILocation.BackYard: return NAIConst.KEY_YARD;
            case AILocation.BathRoom: return NAIConst.KEY_BATH;
            case AILocation.BedRoom: return NAIConst.KEY_BED;
            case AILocation.Training: return NAIConst.KEY_TRAINING;
            case AILocation.Street: return NAIConst.KEY_STREET;
            case AILocation.Park: return NAIConst.KEY_PARK;
            case AILocation.Beauty: return NAIConst.KEY_BEAUTY;
            case AILocation.Charm: return NAIConst.KEY_CHARM;
            case AILocation.Jump: return NAIConst.KEY_JUMP;
            case AILocation.Race: return NAIConst.KEY_RACE;
            case AILocation.SelectPet: return NAIConst.KEY_SELECT;
            case AILocation.Dress: return NAIConst.KEY_DRESS;
            case AILocation.OnFurniture: return NAIConst.KEY_ON_FURN;
            case AILocation.Special: return NAIConst.KEY_SPECIAL;
            case AILocation.Pool: return NAIConst.KEY_SWIM;
            case AILocation.Travel: return NAIConst.KEY_TRAVEL;
            default: return NAIConst.KEY_BASE;
        }
    }

    /// <summary>
    /// The handler of touches on a pet under the AI of the key (its place).
    /// </summary>
    public static PetEventHandler NewPetEventHandler(string aiKey)
    {
        // Each call makes a new handler. GetKeyByLocation never produces KEY_OFF_FURN,
        // KEY_ON_SWING or KEY_MARKET, so those handlers come only from keys passed straight to
        // GetAIByKey; an unknown key gets the plain handler.
        switch (aiKey)
        {
            case NAIConst.KEY_ROOM: return new RoomPetEventHandler();
            case NAIConst.KEY_TRAINING: return new TrainPetEventHandler();
            case NAIConst.KEY_YARD: return new YardPetEventHandler();
            case NAIConst.KEY_BATH: return new BathPetEventHandler();
            case NAIConst.KEY_BED: return new BedPetEventHandler();
            case NAIConst.KEY_ON_FURN:
            case NAIConst.KEY_OFF_FURN: return new FurnPetEventHandler();
            case NAIConst.KEY_ON_SWING: return new SwingPetEventHandler();
            case NAIConst.KEY_PARK: return new ParkPetEventHandler();
            case NAIConst.KEY_STREET: return new StreetPetEventHandler();
            case NAIConst.KEY_BEAUTY: return new BeautyPetEventHandler();
            case NAIConst.KEY_CHARM: return new CharmPetEventHandler();
            case NAIConst.KEY_JUMP: return new JumpPetEvnetHandler();
            case NAIConst.KEY_RACE: return new RacePetEventHandler();
            case NAIConst.KEY_SELECT: return new SelectPetEventHandler();
            case NAIConst.KEY_SPECIAL: return new SpecialPetEventHandler();
            case NAIConst.KEY_SWIM: return new SwimPetEventHandler();
            case NAIConst.KEY_TRAVEL: return new TravelPetEventHandler();
            case NAIConst.KEY_MARKET: return new MarketPetEventHandler();
            default: return new PetEventHandler();
        }
    }

    /// <summary>
    /// Weighs the random behaviors, keeping only those the pet may do now.
    /// </summary>
    private class PlaceAI : BaseAI
    {
        public override void UpdateRandomBehav(RandomBehavParam param)
        {
            // Clearing first drops behaviors whose flag has turned off since the last update; a
            // null parameter leaves the list empty.
            mBehavs.Clear();
            if (param == null)
            {
                return;
            }
            // Loop is always added with weight 4. With every flag set the weights total
            // 4+3+3+1+1+1+1+1 = 15; with none set, Loop is the only entry.
            mBehavs.Add(new RandomAIBehavObj(RandomAIBehavType.Loop, 4));
            // A random act only swaps the screen idles (NNPetAI.DoRand), which CanRand tells.
            if (param.bCanRand) mBehavs.Add(new RandomAIBehavObj(RandomAIBehavType.RandomAct, 3));
            if (param.bCanMove) mBehavs.Add(new RandomAIBehavObj(RandomAIBehavType.RandomMove, 3));
            if (param.bCanJump) mBehavs.Add(new RandomAIBehavObj(RandomAIBehavType.Jump, 1));
            if (param.bCanPet2pet) mBehavs.Add(new RandomAIBehavObj(RandomAIBehavType.IA_p2p, 1));
            if (param.bCanPet2human) mBehavs.Add(new RandomAIBehavObj(RandomAIBehavType.IA_p2h, 1));
            if (param.bCanPet2object) mBehavs.Add(new RandomAIBehavObj(RandomAIBehavType.IA_p2o, 1));
            if (param.bCanPet2StaticObject) mBehavs.Add(new RandomAIBehavObj(RandomAIBehavType.IA_p2StaticO, 1));
        }
    }
}

/// <summary>
/// Growth settings for one stage: scale, level and several maximum values.
/// </summary>
public class PetGrowData
{
    public const int SCALE_BASE = 10;
    public int m_nStage;
    public int m_nScale;
    public int m_nLevel;
    public int m_nEatMax;
    public int m_nDrinkMax;
    public int m_nCleanMax;
    public int m_nEmotionMax;
}

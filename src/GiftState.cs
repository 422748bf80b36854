/// <summary>
/// The state of a received gift, as the gift record's "state" number (GiftData.GetContent: 101-103
/// love gifts, 110-112 wedding gifts, 5 and 6 thanks sent back); const ints since state is an int.
/// </summary>
public class GiftState
{
    public const int BACK_TO_SEND = 5;
    public const int FROM_INTER_TO_INVITE = 101;
    public const int FROM_INTER_TO_ACCEPT = 102;
    public const int WEDDING_LOVER_SEND = 110;
    public const int WEDDING_LOVER_IDIO = 111;
}

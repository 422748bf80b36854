/// <summary>
/// What a platform's pay needs of the item bought.
/// </summary>
public class NativePayParam
{
    public string userid;
    public string userName;
    public string productId;
    public string itemId;
    public string itemName;
    public string itemDesc;
    public float itemPrice;
    public float priceAfterOff;
    public int count;
    public bool isCash;
    public string platId;
    public string platToken;
}

/// <summary>
/// Holds the tag strings for floors, walls, shit, exp, gold, dogs, ngui, paint, items and rugs, in
/// the global namespace.
/// </summary>
public class TagDef
{
	public const string TAG_FLOOR = "floor";
	public const string TAG_WALL = "wall";
	
	public const string TAG_SHIT = "shit";
	public const string TAG_EXP = "exp";
	// 钱
	public const string TAG_GOLD = "gold";
	
	
	// 客宠物
	public const string TAG_DOG = "dog";
	
	// ngui
	public const string TAG_NGUI = "ngui";
	
	// paint
	public const string TAG_PAINT = "paint";
	
	
	// 物品
	public const string TAG_ITEM = "item";
	
	// 地毯
	public const string TAG_RUG = "rug";
}

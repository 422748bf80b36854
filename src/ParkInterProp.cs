/*
 * Describes one park interaction item: its price in gold or bone, its visibility settings, and a
 * prefab name that is resolved under the Prefab/Park folder.
 */
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;

public class ParkInterProp {
	
	public const int ID_WATER = 3;
	public const int ID_BOME = 2;
	
	public int id;
	public string name;
	public string icon;
	
	public string prfabName;
	public string PrefabPath {
		get {
			return "Prefab/Park/" + prfabName;
		}
	}
	
	public CurrencyType currencyType;
	public int cost;
	public EventVisibleType eventVisibleType;
	public ChatHintVisibleType chatHintVisibleType;
	public bool needFollow;
	public UnityEngine.Vector3 localPostion;
}

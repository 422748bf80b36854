using UnityEngine;

/// <summary>
/// An item type and subtype pair.
/// </summary>
public class TypeSub {
	public int type;
	public int sub;

	public TypeSub(int type, int sub) {
        this.type = type;
        this.sub = sub;
    }
}

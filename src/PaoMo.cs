using UnityEngine;

/// <summary>
/// Item that only carries a vertex index; it adds no behaviour of its own.
/// </summary>
public class PaoMo :ItemBase
{
	public PaoMo()
	{

	}

	public int vertexIdx;

	// Update is called once per frame
	public void Update ()
	{
    }
}

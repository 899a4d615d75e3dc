using UnityEngine;

/// <summary>
/// Game object copying.
/// </summary>
public static class GameObjectCreator
{
	/// <summary>
	/// Makes a sibling copy under the same parent, its local scale set to scale.
	/// </summary>
	public static GameObject MakeBro( GameObject origin, float scale )
	{
		var bro = Object.Instantiate( origin, origin.transform.parent );
		bro.transform.localScale = Vector3.one * scale;
		return bro;
	}
}

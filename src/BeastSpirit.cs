using UnityEngine;

/// <summary>
/// A beast in the lobby. Pressing on its collider picks it up, it follows the pointer, and
/// releasing drops it, where it may unite with another of its kind.
/// </summary>
public class BeastSpirit : MonoBehaviour
{
	#region Value

	/// <summary>A hold that moves farther than this (world units) is a drag, not a lock.</summary>
	public static float LockDragThreshold = 0.5f;

	/// <summary>The one baby being dragged, if any.</summary>
	static BeastSpirit dragged = null;

	public Collider2D Coll2D;
	public int ID;

	Vector3 grabOffset;

	#endregion

	#region Func

	void Update()
	{
		Vector3 pointer = App.Instance.LobbyCamera.ScreenToWorldPoint( Input.mousePosition );
		pointer.z = transform.position.z;

		if( Input.GetMouseButtonDown( 0 ) && dragged == null && Coll2D.enabled && Coll2D.OverlapPoint( pointer ) )
		{
			dragged = this;
			grabOffset = transform.position - pointer;
		}
		if( dragged != this )
			return;

		if( Input.GetMouseButton( 0 ) )
		{
			transform.position = pointer + grabOffset;
		}
		else
		{
			dragged = null;
			GameHost.LobbyRuler.Union( this );
		}
	}

	void OnDestroy()
	{
		if( dragged == this )
			dragged = null;
	}

	#endregion
}

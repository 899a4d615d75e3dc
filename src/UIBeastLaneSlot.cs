using UnityEngine;

/// <summary>
/// One lane slot of the lobby (0..4).
/// </summary>
public class UIBeastLaneSlot : MonoBehaviour
{
	public int Lane { get; private set; }

	public void Initiailize( int lane )
	{
		Lane = lane;
	}
}

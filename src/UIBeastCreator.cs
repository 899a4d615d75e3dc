using UnityEngine;

/// <summary>
/// The lobby's beast creator; no beast is placed inside its circle (Radius).
/// </summary>
public class UIBeastCreator : MonoBehaviour
{
	/// <summary>Circle centre = position + (0, PositionCorrectY).</summary>
	public float PositionCorrectY;
	public float Radius;

	/// <summary>
	/// Called once the fence is set: stands at the lobby's centre (LobbyCenter).
	/// </summary>
	public void Initialize()
	{
		var center = GameHost.Bind.Lobby.LobbyCenter;
		transform.position = new Vector3( center.x, center.y, transform.position.z );
	}
}

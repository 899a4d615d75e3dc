using UnityEngine;

/// <summary>
/// 로비의 야수 만드는 곳. 둘레 원(Radius) 안에는 야수를 두지 않는다.
/// </summary>
public class UIBeastCreator : MonoBehaviour
{
	/// <summary>원의 중심 = 위치 + (0, PositionCorrectY).</summary>
	public float PositionCorrectY;
	public float Radius;

	/// <summary>
	/// 울타리가 정해진 뒤 불린다: 로비 가운데(LobbyCenter)에 선다.
	/// </summary>
	public void Initialize()
	{
		var center = GameHost.Bind.Lobby.LobbyCenter;
		transform.position = new Vector3( center.x, center.y, transform.position.z );
	}
}

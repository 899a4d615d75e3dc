using UnityEngine;

/// <summary>
/// 로비 카메라(정사영)와 화면 크기에서 나오는 로비 치수. 읽을 때마다 지금 값으로 계산한다.
/// </summary>
public class GameScreen
{
	Camera m_kLobbyCamera;

	public GameScreen( Camera lobbyCamera )
	{
		m_kLobbyCamera = lobbyCamera;
	}

	#region Lobby

	/// <summary>화면 가로 (픽셀).</summary>
	public float LobbyScreenSize
	{
		get { return Screen.width; }
	}

	/// <summary>카메라가 보는 월드 가로: 세로(2 * orthographicSize) * 화면 가로/세로.</summary>
	public float LobbyWorldWidth
	{
		get { return 2f * m_kLobbyCamera.orthographicSize * Screen.width / Screen.height; }
	}

	/// <summary>카메라가 보는 월드 윗변의 Y.</summary>
	public float LobbyOffsetTop
	{
		get { return m_kLobbyCamera.transform.position.y + m_kLobbyCamera.orthographicSize; }
	}

	#endregion
}

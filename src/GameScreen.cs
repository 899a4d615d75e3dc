using UnityEngine;

/// <summary>
/// Lobby sizes from the orthographic lobby camera and the screen, worked out on each read.
/// </summary>
public class GameScreen
{
	Camera m_kLobbyCamera;

	public GameScreen( Camera lobbyCamera )
	{
		m_kLobbyCamera = lobbyCamera;
	}

	#region Lobby

	/// <summary>World width the camera sees: its height (2 * orthographicSize) times screen width / height.</summary>
	public float LobbyWorldWidth
	{
		get { return 2f * m_kLobbyCamera.orthographicSize * Screen.width / Screen.height; }
	}

	/// <summary>World Y of the top edge the camera sees.</summary>
	public float LobbyOffsetTop
	{
		get { return m_kLobbyCamera.transform.position.y + m_kLobbyCamera.orthographicSize; }
	}

	#endregion
}

using UnityEngine;

/// <summary>
/// A locked menu button.
/// </summary>
public class UILockButton : MonoBehaviour
{
	/// <summary>Turns the button on (SubScene_Lobby.ActiveLockButton).</summary>
	public void Initialize()
	{
		gameObject.SetActive( true );
	}
}

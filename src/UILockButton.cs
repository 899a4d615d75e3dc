using UnityEngine;

/// <summary>
/// 잠긴 메뉴 버튼.
/// </summary>
public class UILockButton : MonoBehaviour
{
	/// <summary>버튼을 켠다 (SubScene_Lobby.ActiveLockButton).</summary>
	public void Initialize()
	{
		gameObject.SetActive( true );
	}
}

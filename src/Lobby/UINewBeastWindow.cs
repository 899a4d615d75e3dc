using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the beast a union has just brought until its close button is pressed.
/// </summary>
public class UINewBeastWindow : MonoBehaviour
{
	public Button Close;

	public int BeastID { get; private set; }

	public bool IsWindowOpen
	{
		get { return gameObject.activeSelf; }
	}

	void Awake()
	{
		Close.onClick.AddListener( CloseWindow );
	}

	public void Open( int beastID )
	{
		BeastID = beastID;
		gameObject.SetActive( true );
	}

	public void CloseWindow()
	{
		gameObject.SetActive( false );
	}
}

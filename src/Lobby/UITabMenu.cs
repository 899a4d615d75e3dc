using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby's main menu: one button per tab; no tab is selected until one is requested.
/// </summary>
public class UITabMenu : MonoBehaviour
{
	public Button[] TabButtons;

	int selectedIndex = -1;

	public bool IsSelectedTabIndex( int index )
	{
		return selectedIndex == index;
	}

	public Button GetButtonIndex( int index )
	{
		return TabButtons[index];
	}

	public void RequestActiveTab( int index )
	{
		selectedIndex = index;
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One beast's row in the level tab, with its level-up button.
/// </summary>
public class UILevelBeastItem : MonoBehaviour
{
	public Button LevelUp;
	public int BeastID;
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of a scene holder; fits the UI ratio to the screen type.
/// </summary>
public class SubScene : MonoBehaviour
{
	public CanvasScaler UIScaler;

	#region Func

	/// <summary>
	/// Puts PhoneInfo.ScreenMatchValue, from the screen type, into the canvas's width/height match.
	/// </summary>
	public void SetUIRatio()
	{
		UIScaler.matchWidthOrHeight = PhoneInfo.ScreenMatchValue;
	}

	#endregion
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 씬 묶음의 바탕. UI 비율을 화면 종류에 맞춘다.
/// </summary>
public class SubScene : MonoBehaviour
{
	public CanvasScaler UIScaler;

	#region Func

	/// <summary>
	/// 화면 종류에서 나온 PhoneInfo.ScreenMatchValue 를 캔버스의 가로/세로 맞춤에 넣는다.
	/// </summary>
	public void SetUIRatio()
	{
		UIScaler.matchWidthOrHeight = PhoneInfo.ScreenMatchValue;
	}

	#endregion
}

/*
 * Holds inspector-set references to a camera, canvas rect, scaler and two blank rects.
 */
using UnityEngine;

public class BlankCamera : MonoBehaviour {
	public Camera Camera;
	public RectTransform CanvasRect;
	public UnityEngine.UI.CanvasScaler UIScaler;
	public RectTransform TopBlank;
	public RectTransform BottomBlank;
}

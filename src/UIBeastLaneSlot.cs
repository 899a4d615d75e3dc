using UnityEngine;

/// <summary>
/// 로비의 레인 슬롯 하나 (0..4).
/// </summary>
public class UIBeastLaneSlot : MonoBehaviour
{
	public int Lane { get; private set; }

	public void Initiailize( int lane )
	{
		Lane = lane;
	}
}

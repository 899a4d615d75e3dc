using UnityEngine;

/// <summary>
/// 게임 오브젝트 복사 도우미.
/// </summary>
public static class GameObjectCreator
{
	/// <summary>
	/// 같은 부모 아래 형제 복사본을 만든다. 부모 밑으로 옮기며 흐트러지는 크기는 scale 배로 맞춘다.
	/// </summary>
	public static GameObject MakeBro( GameObject origin, float scale )
	{
		var bro = Object.Instantiate( origin, origin.transform.parent );
		bro.transform.localScale = Vector3.one * scale;
		return bro;
	}
}

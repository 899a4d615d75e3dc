using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The beast level tab: one item per beast id, copied from the sample item.
/// </summary>
public class UILevelBeastTab : MonoBehaviour
{
	public UILevelBeastItem ItemSample;

	public Dictionary<int, UILevelBeastItem> ItemDic { get; private set; }

	/// <summary>
	/// The first id reuses the sample; every further id gets a copy beside it.
	/// </summary>
	public void Initialize( List<int> beastIDs )
	{
		ItemDic = new Dictionary<int, UILevelBeastItem>();
		foreach( int id in beastIDs )
		{
			var item = ItemDic.Count == 0 ? ItemSample : Instantiate( ItemSample.gameObject ).GetComponent<UILevelBeastItem>();
			item.transform.SetParent( ItemSample.transform.parent );
			item.BeastID = id;
			ItemDic.Add( id, item );
		}
	}
}

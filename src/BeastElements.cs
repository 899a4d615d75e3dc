/*
 * Stores beast prefabs and icons in serialized arrays keyed by integer ID. After InitializeElement
 * runs, it serves them through ID lookups. The getters need InitializeElement to have run first,
 * because the dictionaries and KeyIDList are created only there. InitializeElement also fills
 * KeyIDList with every prefab ID in ascending order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BeastElements : ScriptableObject
{
	#region BeastElements

	[Serializable]	public class BeastSet
	{
		public int ID;
		public GameObject Prefab;
	}
	[SerializeField]	private BeastSet[] beasts;
	public BeastSet[] Beasts 	{ get { return beasts; } }


	[Serializable]	public class BeastIconSet
	{
		public int ID;
		public Sprite Icon;
	}

	[Space( 10 )]
	[SerializeField]	private Material lobbyMaterial;
	[SerializeField]	private List<BeastIconSet> beastIconList;

	public Material LobbyMaterial { get { return lobbyMaterial; } }
	public List<BeastIconSet> BeastIconList { get { return beastIconList; } }


	private Dictionary<int, GameObject> beastDic;
	private Dictionary<int, Sprite> lobbyBeastIconSpriteDic;

	public List<int> KeyIDList { get; private set; }

	/// <summary>
	/// Throws KeyNotFoundException for an ID that is not in beasts. It reads the same dictionary as
	/// GetBattlePrefab.
	/// </summary>
	public GameObject GetLobbyPrefab( int id )
	{
		return beastDic[id];
	}

	public Sprite GetLobbyBeastIconSprite( int id )
	{
		return lobbyBeastIconSpriteDic[id];
	}

	public GameObject GetBattlePrefab( int id )
	{
		return beastDic[id];
	}

	public void InitializeElement()
	{
		beastDic = new Dictionary<int, GameObject>();
		KeyIDList = new List<int>();

		// Dictionary.Add throws ArgumentException when two entries share an ID, so the IDs in
		// beasts and the IDs in the icon list must each be unique.
		foreach( BeastSet set in beasts )
		{
			beastDic.Add( set.ID, set.Prefab );
			KeyIDList.Add( set.ID );
		}
		KeyIDList.Sort( ( k1, k2 ) => k1.CompareTo( k2 ) );


		lobbyBeastIconSpriteDic = new Dictionary<int, Sprite>();

		BeastIconList.ForEach( ( BeastIconSet set ) =>
		{
			lobbyBeastIconSpriteDic.Add( set.ID, set.Icon );
		} );

	}


	#endregion

	/// <summary>
	/// Returns the first descendant of target whose name equals partName, or null if none matches.
	/// Inactive descendants are searched too, and target itself is never matched.
	/// </summary>
	GameObject GetPartSpriteObj( Transform target, string partName )
	{
		Transform[] allChildren = target.GetComponentsInChildren<Transform>( true );
		for( int i = 0; i < allChildren.Length; ++i )
		{
			if( target == allChildren[i] )
				continue;

			if( allChildren[i].name == partName )
			{
				return allChildren[i].gameObject;
			}

			GameObject childResult = GetPartSpriteObj( allChildren[i], partName );
			if( childResult != null )
				return childResult;
		}

		return null;
	}

}

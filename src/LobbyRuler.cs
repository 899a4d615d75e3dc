using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rules the lobby's beasts: creates babies, unites two of the same kind into the next kind, and
/// turns their touch on or off.
/// </summary>
public class LobbyRuler
{
	#region Value

	/// <summary>Babies are placed at least this far inside the fence.</summary>
	const float FenceMargin = 1f;
	/// <summary>A new baby keeps this far from the others, so none lands within union reach.</summary>
	const float SpawnSpacing = UnionRange + 0.5f;
	const int SpawnTries = 10;
	/// <summary>A baby dropped closer than this to another of its kind unites with it.</summary>
	public const float UnionRange = 1.5f;

	public List<BeastSpirit> Babies { get; private set; }
	public LobbyGameService GameService { get; private set; }

	public UILevelBeastTab LevelBeast
	{
		get { return GameHost.Bind.Lobby.LevelBeastTab; }
	}

	#endregion

	#region Func

	public LobbyRuler()
	{
		Babies = new List<BeastSpirit>();
		GameService = new LobbyGameService();
	}

	public void Initialize()
	{
		var lobby = GameHost.Bind.Lobby;
		lobby.LevelBeastTab.Initialize( App.Instance.BeastElements.KeyIDList );
		GameService.Initialize( lobby );
	}

	/// <summary>
	/// A baby of the first beast id at a random spot inside the fence, outside the creator, drawn
	/// again (a few times at most) while it falls within SpawnSpacing of another baby.
	/// </summary>
	public BeastSpirit CreateBaby()
	{
		var lobby = GameHost.Bind.Lobby;
		var pos = lobby.GetRandomPosInsideFence( FenceMargin );
		for( int tries = 1; tries < SpawnTries && Babies.Exists( b => ( ( Vector2 )b.transform.position - pos ).magnitude < SpawnSpacing ); tries++ )
			pos = lobby.GetRandomPosInsideFence( FenceMargin );
		return createBeast( App.Instance.BeastElements.KeyIDList[0], pos );
	}

	/// <summary>
	/// Unites the dropped baby with the nearest other baby of its id within UnionRange: both go and
	/// one of the next id comes in the other's place, shown by the new-beast window. False when no
	/// baby is near or the id is the last one.
	/// </summary>
	public bool Union( BeastSpirit dropped )
	{
		var keys = App.Instance.BeastElements.KeyIDList;
		int next = keys.IndexOf( dropped.ID ) + 1;
		if( next >= keys.Count )
			return false;

		BeastSpirit target = null;
		float nearest = UnionRange;
		foreach( var baby in Babies )
		{
			float distance = ( ( Vector2 )( baby.transform.position - dropped.transform.position ) ).magnitude;
			if( baby == dropped || baby.ID != dropped.ID || distance >= nearest )
				continue;
			target = baby;
			nearest = distance;
		}
		if( target == null )
			return false;

		Babies.Remove( dropped );
		Babies.Remove( target );
		Object.Destroy( dropped.gameObject );
		Object.Destroy( target.gameObject );
		createBeast( keys[next], target.transform.position );
		GameHost.Bind.Lobby.NewBeast.Open( keys[next] );
		return true;
	}

	public void RequestBeastTouchEnable()
	{
		Babies.ForEach( b => b.Coll2D.enabled = true );
	}

	public void RequestBeastTouchDisable()
	{
		Babies.ForEach( b => b.Coll2D.enabled = false );
	}

	BeastSpirit createBeast( int id, Vector2 pos )
	{
		var prefab = App.Instance.BeastElements.GetLobbyPrefab( id );
		var beastObject = Object.Instantiate( prefab );
		beastObject.transform.SetParent( GameHost.Bind.Lobby.BeastParent.transform );
		beastObject.transform.position = new Vector3( pos.x, pos.y, 0f );
		beastObject.SetActive( true );

		var spirit = beastObject.GetComponent<BeastSpirit>();
		spirit.ID = id;
		Babies.Add( spirit );
		return spirit;
	}

	#endregion
}

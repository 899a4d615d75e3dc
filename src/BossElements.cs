/*
 * Copies the serialized boss map prefabs into a dictionary supplied by the caller, keyed by SubId.
 * Before copying, it keeps only the first entry for each SubId and sorts the rest in ascending
 * order. It replaces bossSets with that result, so BossSets afterwards shows the cleaned order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class BossElements : ScriptableObject
{
	#region BossElements

	[Serializable]
	public class BossSet
	{
		public int SubId;
		public GameObject MapPrefab;
	}

	[SerializeField] private BossSet[] bossSets;
	public BossSet[] BossSets { get { return bossSets; } }

	public void InitializeElement( Dictionary<int, GameObject> bossDic )
	{
		distinctByID();
		sortByID();
		elementToGameDB( bossDic );
	}

	private void sortByID()
	{
		bossSets = bossSets.OrderBy( ( BossSet set ) => set.SubId ).ToArray();
	}

	private void distinctByID()
	{
		bossSets =
		(
			bossSets.GroupBy( ( BossSet set ) => set.SubId ).Select( group => group.First() )
		).ToArray();
	}

	private void elementToGameDB( Dictionary<int, GameObject> bossDic )
	{
		for( var iter = 0; iter < bossSets.Length; iter++ )
		{
			var set = bossSets[iter];
			// Add throws if bossDic already holds a SubId, for example when InitializeElement runs
			// twice on the same dictionary.
			bossDic.Add( set.SubId, set.MapPrefab  );
		}
	}
	#endregion
}

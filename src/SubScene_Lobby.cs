/*
 * Holds the inspector references for the lobby's UI, lane slots, windows and effects, and computes
 * the lobby's walkable area and its grid. Initialize sizes the lobby rect. LateInitialize then
 * computes the fence first, builds the grid from it, and only after that sets up the creator, the
 * lane slots and the lobby ruler. LobbyFence packs the area as (left x, right x, lower y, upper
 * y). Random placement, the containment test, the gizmo and the grid conversions all read it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SubScene_Lobby : SubScene
{
	[Serializable]
	public class RoleColor
	{
		public eBeastRole Role;
		public Color Color;
	}

	#region Value


	public RectTransform LobbyAreaRect;
	public Transform LobbyTop;
	public GameObject BeastParent;
	public GameObject Floor;
	public GameObject FloorMesh;
	public GameObject MainMenuTop;
	public UINoneTouchGuide NoneTouchGuide;

	[Space( 10 )]
	public UIBeastCreator BeastCreator;
	public UIBeastCreateSelector BeastCreateSelector;

	[Space( 10 )]
	public UnityEngine.UI.Text Gold;
	public UnityEngine.UI.Text Candy;
	public UnityEngine.UI.Text Meat;
	public UnityEngine.UI.Text Level;

	[Space( 10 )]
	public UITabMenu MainMenu;

	[Space( 10 )]
	public UILevelBeastTab LevelBeastTab;
	public Gradient BeastGradeColors;
	public UILevelCreateItem LevelCreateItemCandy;
	public UILevelCreateItem LevelCreateItemCreatorUpgrade;
	public UILevelCreateItem LevelCreateItemOverclock;
	public UILevelBattleItem LevelBattleItemCandy;
	public UILevelInventBind LevelInventBind;
	public UIQuestItem QuestItem;
	public UIBookBeastElement BookBeastElement;
	public UIBossLibraryItem BossLibraryElement;
	public UIBossLibraryCamera BossLibraryCamera;
	public UIShopBookTypeElement ShopIAPElement;
	public UIShopMargin ShopIAPMargin;
	public UIShopIAPPartPackItem ShopIAPPackageElement;
	public UIShopIAPPartGrowthItem ShopIAPGrowthElement;
	public Color[] ShopIAPGrowthPackColors;
	public UIShopGamePartSpeedItem ShopGameSpeedItem;
	public UIShopGamePartMeatGoldItem ShopGameMeatGoldItem;
	public UIShopGamePartMeatEggItem ShopGameMeatEggItem;
	public UIShopADPartItem ShopADItem;

	[Space( 10 )]
	public UnityEngine.UI.Text BeastCount;
	public UnityEngine.UI.Text BeastMaxCount;

	#region LaneSlotObjects

	[Space( 10 )]
	public UIAutoUnion AutoUnion;
	public UIAutoCreator AutoCreator;
	[Space( 10 )]
	public UIBeastLaneSlot LaneSlotSample;
	public Animator BeastESCAnim;
	public UILaneESCPool BeastESCPool;
	[Space( 10 )]
	public UIEquipSetSlot EquipSetSlotSample;
	public UIEquipInventorySlot EquipInvenSlotSample;

	[Space( 5 )]
	public UIEquipMicrowaveSlot[] EquipMicrowaveSlots;
	public UIEquipMicrowaveButton EquipMicrowaveButton;
	public UIEquipEmergencySlot EquipEmergencySlot;
	public UIEquipTrashSlot EquipTrashSlot;
	public UnityEngine.UI.Image EquipFakePickItem;
	public UIEquipItemInfo EquipItemInfo;

	[Space( 10 )]
	public List<RoleColor> EquipRoleColors;
	[Space( 10 )]
	public Dictionary<eBeastRole, Color> RoleColorDic = new Dictionary<eBeastRole, Color>();
	public List<Color> EquipGradeColors;
	public Gradient EquipLevelColors;

	#endregion

	#region Window

	[Space( 10 )]
	public UILevelAccountWindow AccountLevelUp;
	public UINewBeastWindow NewBeast;
	public UIHelpWindow HelpWindow;
	public UIOptionWindow OptionWindow;
	public UIBossLibraryStoryWindow BossLibraryWindow;

	#endregion

	#region Emphasis

	[Space( 10 )]
	public List<UILockButton> LockButtons;
	public UIUnlockEmphasis UnlockEmphasis;
	public UIUnlockEmphasis EquipEmphasis;
	public UIUnlockEmphasis QuestEmphasis;

	#endregion

	#region Notice

	[Space( 10 )]
	public GameObject RewardNoticeMain;
	public GameObject RewardNoticeQuest;
	public GameObject RewardNoticeBook;
	public GameObject RewardNoticeBoss;

	#endregion

	#region Other System

	[Space( 10 )]
	public UnityEngine.UI.Button Option;
	public UnityEngine.EventSystems.EventTrigger GSLeaderBoard;
	public UIAnimationEvent GSLeaderBoardEvent;
	public UnityEngine.EventSystems.EventTrigger GSAchievement;
	public UIAnimationEvent GSAchievementEvent;

	#endregion

	#region Effect

	[Space( 10 )]
	public GameObject EquipGuide;
	public UIEquipGuideCircle EquipGuideCircle;

	[Space( 10 )]
	public ParticleSystem LevelUpFX;

	#endregion

	
	[Space( 10 )]
	public UITutorial Tutorial;
	public UIBeastCreatorSelectorTutorial TutorialCreatorSelector;

	[Space( 10 )]
	public UIBeastInfoWindow BeastInfo;

	[Space( 10 )]
	public UIWindowForCloud CloudCheckWindow;
	public UICloudService CloudExecuter;

	[Space( 10 )]
	public UnityEngine.UI.Image EndingCurtainWhite;
	public UnityEngine.UI.Image EndingCurtainBlack;

	[Space( 10 )]
	public UIBeastTrash BeastTrash;
	public UIMutantMachine MutantMachine;

	private bool DrawGizmo = true;
	/// <summary>
	/// Number of cells along each axis, which gives a 10 by 10 grid over the fence.
	/// </summary>
	private const int CellCount = 10;

	public Dictionary<int, UIBeastLaneSlot> LaneSlots { get; set; }

	#endregion


	#region Func

	/// <summary>
	/// screenRate and bottom become the upper and lower vertical anchors of LobbyAreaRect, given as
	/// fractions of its parent's height.
	/// </summary>
	public void Initialize( float screenRate, float bottom = 0f )
	{
		LobbyAreaRect.anchorMax = new Vector2( LobbyAreaRect.anchorMax.x, screenRate );
		LobbyAreaRect.anchorMin = new Vector2( LobbyAreaRect.anchorMin.x, bottom );
		SetUIRatio();
	}

	public void LateInitialize()
	{
		// The fence must exist before InitializeGrid runs, because the grid divides the fence's
		// extents into cells.
		SetLobbyFence();

		InitializeGrid();

		BeastCreator.Initialize();


		InitializeLaneSlots();

		GameHost.LobbyRuler.Initialize();
	}
	private void InitializeLaneSlots()
	{
		// Slot 0 is the sample object itself. Lanes 1 up to LANE_COUNT minus 1 get copies of it,
		// and each copy is initialized with its lane index.
		LaneSlots = new Dictionary<int, UIBeastLaneSlot>();
		LaneSlots.Add( 0, LaneSlotSample );
		LaneSlotSample.Initiailize( 0 );

		for( var lane = 1; lane < BattleLaneHandler.LANE_COUNT; lane++ )
		{
			var copy = GameObjectCreator.MakeBro( LaneSlotSample.gameObject, 1f );
			var aSlot = copy.GetComponent<UIBeastLaneSlot>();
			aSlot.Initiailize( lane );

			LaneSlots.Add( lane, aSlot );
		}

		// Entries are added in enum order. A role listed twice in EquipRoleColors makes Add throw
		// ArgumentException.
		foreach( eBeastRole role in Enum.GetValues( typeof( eBeastRole ) ) )
		foreach( var aColor in EquipRoleColors )
		{
			if( aColor.Role != role )
				continue;

			RoleColorDic.Add( role, aColor.Color );
		}
	}

	public void ActiveLockButton()
	{
		LockButtons.ForEach( l => l.Initialize() );
	}

	#endregion

	#region Fence

	public Vector4 LobbyFence { get; private set; }
	public Vector2 LobbyCenter { get; private set; }

	public Vector2 CreatorPos
	{
		get
		{
			var pos = ( Vector2 )BeastCreator.transform.position;
			pos.y += BeastCreator.PositionCorrectY;
			return pos;
		}
	}

	public float CreatorRadius
	{
		get { return BeastCreator.Radius; }
	}

	public float BeastRenderLimitY
	{
		get { return GameHost.GameScreen.LobbyOffsetTop - 5; }
	}

	public float SpiritIconRenderLimitY
	{
		get { return GameHost.GameScreen.LobbyOffsetTop - 3; }
	}

	/// <summary>
	/// Added component by component to (left, right, lower, upper). With these values the left edge
	/// moves right by 5, the right edge moves left by 4, the lower edge moves up by 1 and the upper
	/// edge moves down by 4.5.
	/// </summary>
	Vector4 lobbyFenceMargin = new Vector4( 5, -4, 1, -4.5f );

	public void SetLobbyFence()
	{
		var gameScreen = GameHost.GameScreen;
		var camPos = App.Instance.LobbyCamera.transform.position;


		float lobbyFloorY = Floor.transform.position.y;
		float lobbyMenuTopY = GameHost.Bind.Lobby.MainMenuTop.transform.position.y;

		// Wide3_4 screens narrow the area by a further 5.5 on each side and lower the upper edge
		// by 0.5. This change is written into the margin field itself.
		if( PhoneInfo.ScreenType == eScreenType.Wide3_4 )
		{
			lobbyFenceMargin.x += 5.5f;
			lobbyFenceMargin.y -= 5.5f;
			lobbyFenceMargin.w -= 0.5f;
		}
		float worldWidth = gameScreen.LobbyWorldWidth;
		float left = -worldWidth * 0.5f;
		float right = worldWidth * 0.5f;

		// Example: a world width of 40 gives left -20 and right 20, so with the default margins x
		// is -15 and y is 16.
		LobbyFence = new Vector4( left, right, lobbyMenuTopY, lobbyFloorY ) + lobbyFenceMargin;
		// x follows the lobby camera, and y is midway between the lower and upper fence edges.
		LobbyCenter = new Vector2( camPos.x, ( LobbyFence.z + LobbyFence.w ) / 2 );
	}

	public bool IsInLobbyFence( Vector2 pos )
	{
		if( pos.x < LobbyFence.x ||
			pos.x > LobbyFence.y ||
			pos.y < LobbyFence.z ||
			pos.y > LobbyFence.w )
			return false;

		return true;
	}

	/// <summary>
	/// Picks a uniform point inside the fence shrunk by margin on every side. While the point falls
	/// within the creator circle, it tries again by recursion. There is no retry limit, so the
	/// shrunk area must contain some point outside the circle.
	/// </summary>
	public Vector2 GetRandomPosInsideFence( float margin )
	{
		var x = UnityEngine.Random.Range( LobbyFence.x + margin, LobbyFence.y - margin );
		var y = UnityEngine.Random.Range( LobbyFence.z + margin, LobbyFence.w - margin );

		var myPos = new Vector2( x, y );

		if( IsOutsideCreator( myPos ) )
			return myPos;

		return GetRandomPosInsideFence( margin );
	}

	public bool IsOutsideCreator( Vector2 pos )
	{
		float len = ( CreatorPos - pos ).magnitude;
		// The comparison is strictly greater, so a point exactly on the circle counts as inside
		// the creator.
		return len > CreatorRadius;
	}

	private void OnDrawGizmos()
	{
		if( DrawGizmo == false )
			return;

		// Draws only in play mode, and draws only the lower and upper fence edges as horizontal
		// lines.
		if( Application.isPlaying == false )
			return;


		Gizmos.color = Color.yellow;

		Gizmos.DrawLine( new Vector2( LobbyFence.x, LobbyFence.z ), new Vector2( LobbyFence.y, LobbyFence.z ) );
		Gizmos.DrawLine( new Vector2( LobbyFence.x, LobbyFence.w ), new Vector2( LobbyFence.y, LobbyFence.w ) );
	}
	#endregion

	#region Grid

	public float GridSpaceX { get; private set; }
	public float GridSpaceY { get; private set; }


	public void InitializeGrid()
	{
		// len_x equals the fence width when the left edge is at or below 0 and the right edge is
		// at or above 0. len_y equals w minus z when both are non-negative.
		float len_x = Mathf.Abs( LobbyFence.x ) + Mathf.Abs( LobbyFence.y );
		float len_y = Mathf.Abs( LobbyFence.w ) - Mathf.Abs( LobbyFence.z );

		GridSpaceX = len_x / CellCount;
		GridSpaceY = len_y / CellCount;
	}

	/// <summary>
	/// Returns the centre of cell offsetX. With x at -15 and GridSpaceX at 3.1, cell 0 is at -15 +
	/// 0 + 1.55 = -13.45.
	/// </summary>
	public float GetGridXPos( int offsetX )
	{
		var startPos = LobbyFence.x;
		var plusPos = GridSpaceX * offsetX;
		var halfPos = GridSpaceX / 2;

		return startPos + plusPos + halfPos;
	}

	/// <summary>
	/// Works like GetGridXPos on the vertical axis, starting from the lower edge z.
	/// </summary>
	public float GetGridYPos( int offsetY )
	{
		var startPos = LobbyFence.z;
		var plusPos = GridSpaceY * offsetY;
		var halfPos = GridSpaceY / 2;

		return startPos + plusPos + halfPos;
	}

	public Vector2 GetLobbyPosByGrid( int x, int y )
	{
		float xpos = GetGridXPos( x );
		float ypos = GetGridYPos( y );

		return new Vector2( xpos, ypos );
	}

	/// <summary>
	/// Undoes GetGridXPos when the left edge is not positive: -13.45 + 15 = 1.55, and 1.55 / 3.1
	/// truncates to cell 0. The result is not clamped, so points outside the fence give indexes
	/// below 0 or above 9. The cast truncates toward zero, so points up to one cell left of the
	/// edge also give 0.
	/// </summary>
	public int GetGridXFromPos( float xPos )
	{
		xPos += Mathf.Abs( LobbyFence.x );
		return ( int )( xPos / GridSpaceX );
	}

	/// <summary>
	/// Subtracting the absolute value of z matches GetGridYPos when z is non-negative. As in the X
	/// version, the result is not clamped and truncates toward zero.
	/// </summary>
	public int GetGridYFromPos( float yPos )
	{
		yPos -= Mathf.Abs( LobbyFence.z );
		return ( int )( yPos / GridSpaceY );
	}
	#endregion

}

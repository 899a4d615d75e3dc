using System.Collections.Generic;
using UnityEngine;

public enum eAttackHand
{
    OnAttackA,
    OnAttackB,
}

public enum eSFX_Priority
{
    Normal,
    High,
}

public enum eRangePivot
{
    Center,
}

public enum eCameraActType
{
    Move,
    ZoomInOut,
}

/// <summary>
/// What the camera should follow: near the ground or near the sky.
/// </summary>
public enum eBehaviorState
{
    Near,
    NearSky,
}

/// <summary>
/// A lane of the battle field.
/// </summary>
public class LaneInfo
{
    public int LaneNumber;
}

/// <summary>
/// Extra reach added to the left and right of a range.
/// </summary>
public class Margin
{
    public float left;
    public float right;

    public Margin(float l, float r)
    {
        left = l;
        right = r;
    }
}

/// <summary>
/// A stretch along x, from Min to Max.
/// </summary>
public struct RangeXInfo
{
    public float Min;
    public float Max;

    public override string ToString() { return "[" + Min + ", " + Max + "]"; }
}

public static class RangeCreator
{
    /// <summary>
    /// Centre pivot: rangeX wide around posX, widened by the margins; e.g. 10, 4, left 6 gives
    /// 2 to 12.
    /// </summary>
    public static RangeXInfo GetRangeX(eRangePivot pivot, float posX, float rangeX, Margin margin)
    {
        float half = rangeX * 0.5f;
        return new RangeXInfo { Min = posX - half - margin.left, Max = posX + half + margin.right };
    }
}

/// <summary>
/// A camera request: how much it counts, for how long, and where.
/// </summary>
public struct ScorePeriod
{
    public int Score;
    public float Period;
    public Vector3 Position;
}

/// <summary>
/// The camera request of each focus, for moving and for zooming.
/// </summary>
public class BehaviorScore
{
    public Dictionary<eBehaviorState, ScorePeriod> CameraMoveScorePeriods { get; private set; }
    public Dictionary<eBehaviorState, ScorePeriod> ZoomInOutScorePeriods { get; private set; }

    public BehaviorScore()
    {
        CameraMoveScorePeriods = new Dictionary<eBehaviorState, ScorePeriod>
        {
            { eBehaviorState.Near, new ScorePeriod { Score = 1, Period = 1f } },
            { eBehaviorState.NearSky, new ScorePeriod { Score = 2, Period = 1f } },
        };
        ZoomInOutScorePeriods = new Dictionary<eBehaviorState, ScorePeriod>
        {
            { eBehaviorState.Near, new ScorePeriod { Score = 1, Period = 2f } },
            { eBehaviorState.NearSky, new ScorePeriod { Score = 2, Period = 2f } },
        };
    }
}

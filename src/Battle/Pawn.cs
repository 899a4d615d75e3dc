using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Battle piece with an animator, a main gauge, a facing and a state machine driven each frame.
/// </summary>
public class Pawn : MonoBehaviour
{
    #region Properties

    public Animator Animator { get; private set; }

    public PawnGauge MainGauge { get; private set; }

    public Vector3 FaceDir { get; private set; }

    public Dictionary<ePawnState, PawnState> StateList { get; private set; }

    public ePawnState CurrentState { get; private set; }

    #endregion Properties

    #region Initialize

    /// <summary>
    /// Finds the animator and gauge in the children and starts an empty state list.
    /// </summary>
    public virtual void Initialize()
    {
        Animator = GetComponentInChildren<Animator>();
        MainGauge = GetComponentInChildren<PawnGauge>();
        StateList = new Dictionary<ePawnState, PawnState>();
    }

    /// <summary>
    /// Enters the first state without leaving any.
    /// </summary>
    public void InitializeState(ePawnState initState)
    {
        CurrentState = initState;
        enterState(initState);
    }

    #endregion Initialize

    #region State

    /// <summary>
    /// Leaves the current state and enters the new one; a state without an entry just changes
    /// the name.
    /// </summary>
    public void SetCurrentState(ePawnState nextState)
    {
        PawnState state;
        if (StateList != null && StateList.TryGetValue(CurrentState, out state))
        {
            state.Exit();
        }
        CurrentState = nextState;
        enterState(nextState);
    }

    void enterState(ePawnState stateName)
    {
        PawnState state;
        if (StateList != null && StateList.TryGetValue(stateName, out state))
        {
            state.Enter();
        }
    }

    protected virtual void Update()
    {
        PawnState state;
        if (StateList != null && StateList.TryGetValue(CurrentState, out state))
        {
            state.Update();
        }
    }

    #endregion State

    #region Look

    /// <summary>
    /// Tints every sprite of the pawn's body; the gauge and the outline keep their own colours.
    /// </summary>
    public void SetSpriteColor(Color color)
    {
        PawnOutline outline = GetComponent<PawnOutline>();
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            bool isGauge = renderers[i].GetComponentInParent<PawnGauge>() != null;
            bool isOutline = outline != null && renderers[i] == outline.Outline;
            if (isGauge == false && isOutline == false)
            {
                renderers[i].color = color;
            }
        }
    }

    public virtual void SetFaceDir(Vector3 faceDir)
    {
        FaceDir = faceDir;
    }

    #endregion Look
}

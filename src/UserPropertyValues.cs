using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's values, held in memory: tutorial step, currencies, records, options and the event
/// gifts already given.
/// </summary>
public static class UserProperty
{
    #region Tutorial

    /// <summary>The saved eTutorial step; FinishedTutorial once the tutorial has ended.</summary>
    public static int Tutorial = 0;
    public const int FinishedTutorial = 2000;

    public static bool IsOnTutorial
    {
        get { return Tutorial < FinishedTutorial; }
    }

    #endregion

    #region Currency

    public static LongEnc Candy = new LongEnc();
    public static DoubleEnc Gold = new DoubleEnc();
    public static LongEnc Meat = new LongEnc();

    public static LongEnc MaxClearStage = new LongEnc();
    public static double StackedAccountEXP = 0d;

    #endregion

    #region Option

    public static int BGM = 1;
    public static int SFX = 1;
    public static int Frame = 60;
    public static bool PreventSleep = true;
    public static bool PushNotice = true;
    public static bool DidRating = false;
    public static bool AllowHaptic = true;

    #endregion

    #region Event

    /// <summary>Candy each event gives, before the caller's bonus.</summary>
    public const long EventGiftCandy = 50;
    /// <summary>Unscaled seconds an event window shows its gift before it closes.</summary>
    const float EventWindowTime = 1f;

    static List<int> givenEvents = new List<int>();

    public static void EventReward181214(Action onClose, int bonus, bool showWindow)
    {
        eventReward(181214, onClose, bonus, showWindow);
    }

    public static void EventReward190122(Action onClose, int bonus, bool showWindow)
    {
        eventReward(190122, onClose, bonus, showWindow);
    }

    public static void EventReward190214(Action onClose, int bonus, bool showWindow)
    {
        eventReward(190214, onClose, bonus, showWindow);
    }

    public static void EventReward190419(Action onClose, int bonus, bool showWindow)
    {
        eventReward(190419, onClose, bonus, showWindow);
    }

    /// <summary>
    /// Gives the event's candy once: a repeated call only closes. With showWindow the gift shows as
    /// a splash and the window closes after EventWindowTime; otherwise it closes at once.
    /// </summary>
    static void eventReward(int eventID, Action onClose, int bonus, bool showWindow)
    {
        if (givenEvents.Contains(eventID))
        {
            onClose();
            return;
        }
        givenEvents.Add(eventID);
        long gift = EventGiftCandy + bonus;
        Candy.Value += gift;
        if (!showWindow)
        {
            onClose();
            return;
        }
        App.Instance.UI.ShowSplash("+" + gift);
        App.Instance.StartCoroutine(closeEventWindow(onClose));
    }

    static IEnumerator closeEventWindow(Action onClose)
    {
        yield return new WaitForSecondsRealtime(EventWindowTime);
        onClose();
    }

    #endregion
}

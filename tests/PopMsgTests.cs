/*
 * Exercises the pooled pop-up messages of UIPopMsg after boot: showing and returning elements, the
 * shadow cutoff and the busy flag. It also covers the show event's pop, move and single
 * completion, and how pause and disposal affect that event. Last, it checks that UIBlockMessage
 * shows and stops on its own.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopMsgTests : TestBase
{
    static App boot()
    {
        App app = Scene.Build();
        // Boot is done once the pop-message root is active.
        Assert.True(RunUntil(() => app.PopMsg.gameObject.activeSelf, 1f));
        return app;
    }

    [Fact]
    public void PoolShowsTextAndShadowHidesShadowPast20AndIsBusyPast30()
    {
        UIPopMsg popMsg = boot().PopMsg;

        UIPopupMsgElement first = popMsg.ShowPopMsg("hello");
        Assert.Equal("hello", first.PopText.text);
        Assert.Equal("hello", first.ShadowText.text);
        Assert.True(first.ShadowText.gameObject.activeSelf);

        UIPopupMsgElement last = first;
        // Twenty more shows make 21 active, and the 21st element has its shadow hidden.
        for (int i = 2; i <= 21; i++)
            last = popMsg.ShowPopMsg("n" + i);
        Assert.Equal(21, popMsg.ActiveCount);
        Assert.False(last.ShadowText.gameObject.activeSelf);

        // Pushing an element back removes it from the active count and deactivates it.
        popMsg.PushPopMsg(last);
        Assert.Equal(20, popMsg.ActiveCount);
        Assert.False(last.gameObject.activeSelf);

        // The pool of 30 grows when more are asked for.
        for (int i = 21; i <= 31; i++)
            popMsg.ShowPopMsg("n" + i);
        Assert.Equal(31, popMsg.ActiveCount);
        // isBusy turns true once more than 30 are active, 31 here.
        Assert.True(popMsg.isBusy);
    }

    [Fact]
    public void ShowEventPopsThenMovesByTypeAndCompletesOnce()
    {
        UIPopMsg popMsg = boot().PopMsg;

        foreach (ePopMsgMoveType type in new[] { ePopMsgMoveType.Up, ePopMsgMoveType.Down, ePopMsgMoveType.Stop })
        {
            UIPopupMsgElement element = popMsg.ShowPopMsg(type.ToString());
            element.transform.localPosition = Vector3.zero;
            int completes = 0;
            element.TextShowEvent(type).Subscribe(_ => completes++);

            // After 0.05 s the element is scaled above 1, and by 0.4 s it is back to 1 with no
            // completion yet.
            Run(0.05f);
            Assert.True(element.transform.localScale.x > 1f);
            Run(0.35f);
            Assert.Equal(Vector3.one, element.transform.localScale);
            Assert.Equal(0, completes);

            Assert.True(RunUntil(() => completes > 0, 2f));
            float y = element.transform.localPosition.y;
            // Up ends near local y 1, Down near -1, and Stop stays at 0, each within 0.1. The
            // completion then stays at exactly one.
            float expected = type == ePopMsgMoveType.Up ? 1f : type == ePopMsgMoveType.Down ? -1f : 0f;
            Assert.InRange(y, expected - 0.1f, expected + 0.1f);
            Run(1f);
            Assert.Equal(1, completes);
        }
    }

    [Fact]
    public void PausedEventHoldsAndDisposedEventStops()
    {
        App app = boot();
        UIPopupMsgElement held = app.PopMsg.ShowPopMsg("held");
        UIPopupMsgElement stopped = app.PopMsg.ShowPopMsg("stopped");
        held.transform.localPosition = stopped.transform.localPosition = Vector3.zero;
        int heldCompletes = 0, stoppedCompletes = 0;

        // While App.IsPaused is set the event makes no progress: after 3 s there is no completion
        // and the element has not moved.
        app.IsPaused = true;
        held.TextShowEvent(ePopMsgMoveType.Up).Subscribe(_ => heldCompletes++);
        Run(3f);
        Assert.Equal(0, heldCompletes);
        Assert.Equal(Vector3.zero, held.transform.localPosition);
        app.IsPaused = false;
        Assert.True(RunUntil(() => heldCompletes == 1, 2f));

        IDisposable show = stopped.TextShowEvent(ePopMsgMoveType.Up).Subscribe(_ => stoppedCompletes++);
        Run(0.6f);
        // Disposing the subscription mid-move freezes the element where it is, and its completion
        // never fires.
        show.Dispose();
        Vector3 position = stopped.transform.localPosition;
        Run(2f);
        Assert.Equal(0, stoppedCompletes);
        Assert.Equal(position, stopped.transform.localPosition);
    }

    [Fact]
    public void BlockMessageShowsTextSizeHeightAndStops()
    {
        var block = new GameObject("Block").AddComponent<UIBlockMessage>();
        block.Message = Scene.Child(block.transform, "Message").AddComponent<Text>();
        block.gameObject.SetActive(false);

        // ShowMsg takes the text, the text's maximum resize size and the message's local y (12 and
        // 3 here), and activates the block.
        block.ShowMsg("wait", 12, 3f);
        Assert.True(block.gameObject.activeSelf);
        Assert.Equal("wait", block.Message.text);
        Assert.Equal(12, block.Message.resizeTextMaxSize);
        Assert.Equal(3f, block.Message.transform.localPosition.y);

        block.StopMsg();
        Assert.False(block.gameObject.activeSelf);
    }
}

/*
 * Runs CheckDependedIAP against the scene's store system and UnityPurchasing, and counts
 * OnFinishIAPCheckBroadcater calls in finishes. Offline checks raise a RetryConnectPopup, and the
 * helpers find its Retry and Ignore buttons by name and press them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The store connection check (CheckDependedIAP, IAPSystem, PopupMaker).</summary>
public class IAPTests : TestBase
{
    App app;
    int finishes;

    /// <summary>The scene's App with its services (Awake) but no boot; the test runs the check itself.</summary>
    CheckDependedIAP newChecker()
    {
        // The App is built once per test and shared by every checker that test creates.
        if (app == null)
            app = NewApp();
        var checker = new GameObject("IAPChecker").AddComponent<CheckDependedIAP>();
        checker.OnFinishIAPCheckBroadcater.Listen(() => finishes++);
        return checker;
    }

    static Button button(string name)
    {
        GameObject popup = GameObject.Find("RetryConnectPopup");
        return popup == null ? null : popup.GetComponentsInChildren<Button>().FirstOrDefault(b => b.name == name);
    }

    void press(string name)
    {
        button(name).onClick.Invoke();
        // One 1/30 s step lets the popup close before the check that the button is gone.
        Engine.Step(1f / 30f);
        Assert.Null(button(name));
    }

    [Fact]
    public void NetworkUpConnectsProductsAndRecoversUnfinishedPurchase()
    {
        UnityPurchasing.UnfinishedPurchases.Add("com.wbw.pack.onetime.first.price10000");
        var recovered = new List<string>();
        CheckDependedIAP checker = newChecker();

        checker.CheckIAPService(recovered.Add);
        Assert.True(app.IAPSystem.IsConnectingInProgress);
        Assert.True(RunUntil(() => finishes > 0, 5f));
        // The two extra seconds show that no second finish and no late retry popup appear.
        Run(2f);

        Assert.Equal(1, finishes);
        Assert.True(app.IAPSystem.IsConnected);
        Assert.Null(button("Retry"));
        Assert.Equal(10, app.IAPSystem.Products.Select(p => p.Id).Distinct().Count());
        Assert.Contains(app.IAPSystem.Products, p => p.Id == "com.wbw.candy.price100000");
        // The unfinished purchase added before the check comes back through the callback passed to
        // CheckIAPService.
        Assert.Equal(new[] { "com.wbw.pack.onetime.first.price10000" }, recovered);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NetworkDownShowsRetryPopupUntilConnectedOrIgnored()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        CheckDependedIAP ignoring = newChecker();
        ignoring.CheckIAPService(id => { });
        Assert.True(RunUntil(() => button("Ignore") != null, 5f));
        press("Ignore");
        Assert.True(RunUntil(() => finishes == 1, 5f));
        // After Ignore, a later check on the same checker finishes without asking again and
        // without connecting.
        ignoring.CheckIAPService(id => { });
        Assert.True(RunUntil(() => finishes == 2, 5f));
        Assert.Null(button("Retry"));
        Assert.False(app.IAPSystem.IsConnected);

        newChecker().CheckIAPService(id => { });
        Assert.True(RunUntil(() => button("Retry") != null, 5f));
        // Retry while still offline only brings the popup back. Retry after the network returns
        // connects and finishes the third check.
        press("Retry");
        Assert.True(RunUntil(() => button("Retry") != null, 5f));
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        press("Retry");
        Assert.True(RunUntil(() => finishes == 3, 5f));
        Assert.True(app.IAPSystem.IsConnected);
        Run(2f);
        Assert.Null(button("Retry"));
        Assert.Equal(3, finishes);
        Assert.Empty(Engine.Errors);
    }
}

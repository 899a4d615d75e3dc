/*
 * Checks CloudService against the bound cloud plugin. Each test records every init, sync and
 * conflict callback in a list, so the assertions count how often each one fired. KEY is the cloud
 * key the tests change from the server side.
 */
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
using Xunit;

public class CloudTests : TestBase
{
    const string KEY = "com.m215.cle.worldbeastwar";
    readonly CloudService cloud = new CloudService();
    readonly List<bool> inits = new List<bool>();
    readonly List<bool> syncs = new List<bool>();
    readonly List<string> conflicts = new List<string>();

    void initialize() => cloud.Initialize(inits.Add, syncs.Add, (reason, value) => conflicts.Add(reason + ":" + value));

    [Fact]
    public void InitOnceSaveSyncAndServerChangeReachesConflict()
    {
        initialize();
        // A second Initialize after a successful one adds nothing to inits, so the callback runs
        // only once.
        cloud.Initialize(inits.Add);
        Assert.Equal(new[] { true }, inits);
        Assert.True(cloud.IsInitialize);

        cloud.SetDataToCloudServices("save-1");
        Assert.Equal("save-1", cloud.ReadDataFromCloudServices());

        cloud.SynchroniseManually();
        Assert.Equal(new[] { true }, syncs);

        NPBinding.CloudServices.ChangeOnServer(KEY, "save-2");
        Assert.Equal(new[] { "SERVER:save-2" }, conflicts);
        Assert.Equal("save-2", cloud.ReadDataFromCloudServices());
    }

    [Fact]
    public void FailedInitCanBeRetried_AndEachChangeAndSyncArrivesOnce()
    {
        NPBinding.CloudServices.FailInitialise = true;

        initialize();
        // A failed init reports false and leaves IsInitProcess cleared, which is what lets the
        // next Initialize call try again.
        Assert.False(cloud.IsInitialize);
        Assert.False(cloud.IsInitProcess);

        NPBinding.CloudServices.FailInitialise = false;
        initialize();
        Assert.Equal(new[] { false, true }, inits);
        Assert.True(cloud.IsInitialize);

        NPBinding.CloudServices.ChangeOnServer(KEY, "save-2");
        cloud.SynchroniseManually();
        Assert.Equal(new[] { "SERVER:save-2" }, conflicts);
        Assert.Equal(new[] { true }, syncs);
    }
}

/*
 * Creates a bottom-anchored banner and runs its loading as a coroutine. The ad callbacks wired in
 * MakeBanner write the shared result field, and Initialize polls that field each frame in unscaled
 * time. A first request that fails or times out gets exactly one retry. Initialized ends true only
 * if a load callback arrived.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class ADServiceBanner : ADServiceFormat
{
    private const float LOAD_TIME_OUT = 30.0f;
    private const float RETRY_WAIT_TIME = 5.0f;

    private Broadcaster.MIC onLoadBanner = new Broadcaster.MIC();
    private BannerView bannerView;
    public Broadcaster OnLoadBanner { get { return onLoadBanner.Broadcaster; } }

    public IEnumerator Initialize()
    {
        float elapsedTime = 0.0f;

        MakeBanner();
        RequestBanner();

        // Polls once per frame; after 30 seconds of unscaled time with no callback, the attempt is
        // treated as failed.
        while (result == LoadResult.UNKNOWN)
        {
            elapsedTime += Time.unscaledDeltaTime;
            if (elapsedTime > LOAD_TIME_OUT)
            {
                elapsedTime = 0.0f;
                result = LoadResult.FAIL;
            }

            yield return null;
        }

        if (result == LoadResult.FAIL)
        {
            // One retry only, after a realtime wait; the final loop then waits for its answer with
            // the same time limit.
            yield return new WaitForSecondsRealtime(RETRY_WAIT_TIME);
            elapsedTime = 0.0f;
            result = LoadResult.UNKNOWN;
            RequestBanner();
        }

        // If this second window also expires, result stays UNKNOWN, so Initialized below becomes
        // false.
        while (result == LoadResult.UNKNOWN && elapsedTime <= LOAD_TIME_OUT)
        {
            elapsedTime += Time.unscaledDeltaTime;
            yield return null;
        }
        Initialized = result == LoadResult.LOADED;
    }

    void MakeBanner()
    {
        bannerView = new BannerView(ADServiceProjectSetting.BANNER_ID, AdSize.Banner, AdPosition.Bottom);
        bannerView.OnAdLoaded += (sender, args) => { result = LoadResult.LOADED; onLoadBanner.Say(); };
        bannerView.OnAdFailedToLoad += (sender, args) => result = LoadResult.FAIL;
    }

    void RequestBanner()
    {
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }
}

/*
 * Shows a full-screen curtain over scene loading. LoadScreenFadeIn fades Background from
 * transparent black to TargetColor. Loading then shows the indicator and percent, waits until the
 * caller has set Process to 1 or more, and fades the curtain back out. Loading assumes the fade-in
 * has already run. Both coroutines use unscaled time. At the end, Loading fires OnLoadFXComplete
 * once and then clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingCurtain : MonoBehaviour {

    /// <summary>
    /// Runs once when the curtain has finished fading out, then is replaced by an empty action, so
    /// a callback added for one load never runs on a later one.
    /// </summary>
    public Action OnLoadFXComplete = ()=> { };

    private float process = 0;

    public float Process {
        // Write-only progress from the loader; Loading stays in its wait loop until this reaches
        // 1.
        set { process = value; }
    }

    public Color TargetColor;

    public Image Background;

    public GameObject Indicator;

    public GameObject HelpMessage; // Extra Hint message;

    public Text Percent;

    private const float fadeTime = 0.5f;

    public void Initialize() {
        gameObject.SetActive(true);
    }

    public void FinishInitialize() {
        gameObject.SetActive(false);
        Indicator.SetActive(false);
    }

    private bool inProgress=false;
    static Action emptyAction;

    public IEnumerator LoadScreenFadeIn() {
        process = 0;
        inProgress = false;
        Background.color = new Color(0f, 0f, 0f, 0f);
        gameObject.SetActive(true);
        // Dividing by fadeTime makes the fade span about fadeTime seconds of unscaled time, so it
        // still runs while timeScale is zero.
        Color c = TargetColor / fadeTime;
        // Each frame adds TargetColor.a / fadeTime per second. With alpha 0.8 that is 1.6 per
        // second, reaching 0.8 after about 0.5 s. If TargetColor.a is 0, the loop is skipped.
        while (Background.color.a < TargetColor.a) {
            Background.color += c * Time.unscaledDeltaTime;
            yield return null;
        }
        // Snaps to the exact target, since the last step usually overshoots it.
        Background.color = TargetColor;
    }

    public IEnumerator Loading() {
        Indicator.SetActive(true);
        inProgress = true;
        Percent.text = "0%";
        // Asks the Java side for an interstitial through a static call before the progress loop
        // starts.
        AndroidJavaClass jc = new AndroidJavaClass("com.crazy.craft.Ads");
        jc.CallStatic("showInterstitial", "interLoading");
        jc.Dispose();
        HelpMessage.SetActive(true);
        while (process < 1) {
            // The format rounds to whole percent, so a process of 0.456 shows "46%".
            Percent.text = string.Format("{0:##0}%", process * 100);
            yield return null;
        }
        Percent.text = "100%";
        HelpMessage.SetActive(false);

        // Unscaled, like the fades, so the curtain still lifts while timeScale is zero.
        yield return new WaitForSecondsRealtime(0.5f);
        Indicator.SetActive(false);
        yield return null;
        Color c = TargetColor / fadeTime;
        // Fades out at the same rate as the fade-in, starting from the color LoadScreenFadeIn
        // left, and stops once alpha is 0.01 or less.
        while (Background.color.a > 0.01f) {
            Background.color -= c * Time.unscaledDeltaTime;
            yield return null;
        }
        gameObject.SetActive(false);
        process = 0;
        inProgress = false;
        OnLoadFXComplete();
        OnLoadFXComplete = () => { };
    }

}

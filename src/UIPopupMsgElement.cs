/*
 * Drives one pooled floating message drawn with two TextMesh objects: a main text and a shadow
 * copy that the property setters keep in step. TextShowEvent builds an observable that first runs
 * a scale pop, then one movement coroutine chosen by ePopMsgMoveType. When the movement ends, it
 * emits one Unit and completes. All animation uses unscaled time, and most steps stand still while
 * App.Instance.IsPaused is set. Disposing the subscription stops whichever coroutines have
 * started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class UIPopupMsgElement : MonoBehaviour {
	const float speedRate = 1.0f;

	string text;
	public TextMesh PopText;
	public TextMesh ShadowText;
	bool activeShadow=true;
	public float MoveSpeed = speedRate;
	public float LifeTime = 1.0f;

	public string Text {
		get {
			return this.text;
		}
		set {
			PopText.text = value;
			ShadowText.text = value;
			this.text = value;
            // Reapplies the current shadow flag so the shadow object's active state matches it
            // after each text change.
            ActiveShadow = activeShadow;
		}
	}

	public int Layer {
		get {
			// Reads the root object's layer, while the setter changes only the two text objects.
			return this.gameObject.layer;
		}
		set {
			PopText.gameObject.layer = value;
			ShadowText.gameObject.layer = value;
		}
	}

	public float FontSize {
		get {
			return PopText.characterSize;
		}
		set {
			PopText.characterSize = value;
			ShadowText.characterSize = value;
		}
	}

	public Color FontColor {
		get {
			return PopText.color;
		}
		set {
			// Only the main text is tinted; the shadow keeps its own color.
			PopText.color = value;
		}
	}

	public bool ActiveShadow {
		get {
			return activeShadow;
		}
		set {
			activeShadow = value;
			if (activeShadow) {
				ShadowText.gameObject.SetActive (true);
			}
			else {
				ShadowText.gameObject.SetActive (false);
			}
		}
	}

    public void SetDisable() {
        gameObject.SetActive(false);
    }

    public IObservable<Unit> TextShowEvent(ePopMsgMoveType moveType) {
        return Observable.Create<Unit>(observer => {
            System.IDisposable moveCancel = null;
            System.IDisposable popCancel = Observable.FromMicroCoroutine(sizePop)
             .Subscribe(o => {

                switch (moveType) {
                 //stop
                 case ePopMsgMoveType.Stop:
                     moveCancel = Observable.FromMicroCoroutine(moveEventStop)
                     .Subscribe(_ => {
                         observer.OnNext(Unit.Default);
                         observer.OnCompleted();
                     });
                     break;
                 //up
                 case ePopMsgMoveType.Up:
                     moveCancel = Observable.FromMicroCoroutine(moveEventUp)
                     .Subscribe(_ => {
                         observer.OnNext(Unit.Default);
                         observer.OnCompleted();
                     });
                     break;
                 //down
                 default:
                     moveCancel = Observable.FromMicroCoroutine(moveEventDown)
                     .Subscribe(_ => {
                         observer.OnNext(Unit.Default);
                         observer.OnCompleted();
                     });
                     break;
             }

             });

            return Disposable.Create(() => {
                popCancel.Dispose();
                if (moveCancel != null) moveCancel.Dispose();
            });
        });
    }

	IEnumerator sizePop() {
		float tick = 0f;
		float rate = 0f;
		Vector3 originScale = this.transform.localScale;
		// Grows for about 0.065 s. Rate rises by 10 per second, is capped at 3 and is added to
		// every axis; at 60 fps four frames give a rate of about 0.67.
		while(tick < 0.065f) {
            if (App.Instance.IsPaused) { yield return null; continue; }
			rate += 10f * Time.unscaledDeltaTime;
			rate = Mathf.Min (rate, 3.0f);
			this.transform.localScale = originScale + Vector3.one * rate;
			tick += Time.unscaledDeltaTime;
			yield return null;
		}
		tick = 0f;
		float target = 0.09f;
        // Eases back toward the original scale over 0.09 s, after which the scale is set exactly.
        while (tick < target) {
            if (App.Instance.IsPaused) { yield return null; continue; }
            this.transform.localScale = Vector3.Lerp(this.transform.localScale, originScale, tick / target);
            tick += Time.unscaledDeltaTime;
            yield return null;
        }
        this.transform.localScale = originScale;
        tick = 0f;
        // Holds still for 0.2 s before the observable starts the movement.
        while (tick < 0.2f) {
            if (App.Instance.IsPaused) { yield return null; continue; }
            tick += Time.unscaledDeltaTime;
            yield return null;
        }
        yield break;
	}

	IEnumerator moveEventStop() {
		float tick = 0f;
		// Unlike the moving variants, this wait does not check IsPaused, so the lifetime still
		// runs out during a pause.
		while (tick < LifeTime) {
            tick += Time.unscaledDeltaTime;
			yield return null;
		}
		yield break;
	}

	IEnumerator moveEventUp() {
		float tick = 0f;
		while (tick < LifeTime) {
            if (App.Instance.IsPaused) { yield return null; continue; }
			tick += Time.unscaledDeltaTime;
			// Moves up MoveSpeed units per second in local space for LifeTime seconds of unpaused
			// time.
			this.transform.localPosition += Vector3.up * MoveSpeed * Time.unscaledDeltaTime * speedRate;
			yield return null;
		}
		yield break;
	}

	IEnumerator moveEventDown() {
		float tick = 0f;
		while (tick < LifeTime) {
            if (App.Instance.IsPaused) { yield return null; continue; }
			tick += Time.unscaledDeltaTime;
			this.transform.localPosition += Vector3.down * MoveSpeed * Time.unscaledDeltaTime * speedRate;
			yield return null;
		}
		yield break;
	}
}

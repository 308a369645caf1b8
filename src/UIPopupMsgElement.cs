/*
 * A popup text label made of a TextMesh and a shadow TextMesh, with setters that keep the two in
 * step. TextShowEvent returns an observable that does nothing until subscribed. On subscribe it
 * runs a scale pop coroutine, then one of three move coroutines chosen by the move type, and emits
 * one Unit and completes when the move ends. Most loops count unscaled time and stop counting
 * while App.Instance.IsPaused. Disposing the subscription cancels whichever coroutine is running.
 */
using UnityEngine;
using System;
using System.Collections;
using UniRx;

public class UIPopupMsgElement : MonoBehaviour
{
	private const float speedRate = 1f;
	private string text;

	public TextMesh PopText;
	public TextMesh ShadowText;
	public float MoveSpeed = 1f;
	public float LifeTime = 1f;
	private bool activeShadow = true;

	public string Text
	{
		get
		{
			return this.text;
		}
		set
		{
			this.PopText.text = value;
			this.ShadowText.text = value;
			this.text = value;
			// Reapplies the stored shadow flag so the shadow object's active state matches after
			// each text change.
			this.ActiveShadow = this.activeShadow;
		}
	}

	public int Layer
	{
		get
		{
			return base.gameObject.layer;
		}
		set
		{
			// The setter writes only the two text objects, while the getter reads this
			// GameObject's own layer.
			this.PopText.gameObject.layer = value;
			this.ShadowText.gameObject.layer = value;
		}
	}

	public float FontSize
	{
		get
		{
			return this.PopText.characterSize;
		}
		set
		{
			this.PopText.characterSize = value;
			this.ShadowText.characterSize = value;
		}
	}

	public Color FontColor
	{
		get
		{
			return this.PopText.color;
		}
		set
		{
			// Only the main text is recolored; the shadow keeps its own color.
			this.PopText.color = value;
		}
	}

	public bool ActiveShadow
	{
		get
		{
			return this.activeShadow;
		}
		set
		{
			this.activeShadow = value;
			if (this.activeShadow)
			{
				this.ShadowText.gameObject.SetActive(true);
				return;
			}
			this.ShadowText.gameObject.SetActive(false);
		}
	}

	public void SetDisable()
	{
		base.gameObject.SetActive(false);
	}

	public IObservable<Unit> TextShowEvent(ePopMsgMoveType moveType)
	{
		IObservable<Unit> result = Observable.Create<Unit>(delegate (IObserver<Unit> observer)
		{
			System.IDisposable moveCancel = null;
			// sizePop emits once when it ends, and that callback picks and starts the move
			// coroutine.
			System.IDisposable popCancel = Observable.FromMicroCoroutine(new System.Func<IEnumerator>(this.sizePop), false, FrameCountType.Update).Subscribe(delegate(Unit o)
			{
				System.Func<IEnumerator> func = null;
				if (moveType == ePopMsgMoveType.Stop)
				{
					func = new System.Func<IEnumerator>(this.moveEventStop);
				}
				else if (moveType == ePopMsgMoveType.Up)
				{
					func = new System.Func<IEnumerator>(this.moveEventUp);
				}
				else
				{
					func = new System.Func<IEnumerator>(this.moveEventDown);
				}
				moveCancel = Observable.FromMicroCoroutine(func, false, FrameCountType.Update).Subscribe(delegate(Unit _)
				{
					observer.OnNext(Unit.Default);
					observer.OnCompleted();
				});
			});
			return Disposable.Create(delegate()
			{
				popCancel.Dispose();
				// moveCancel is still null if the subscription is disposed during the pop phase.
				if (moveCancel != null)
				{
					moveCancel.Dispose();
				}
			});
		});
		return result;
	}

	private IEnumerator sizePop()
	{
		float t = 0f;
		float waitTime = 0f;
		Vector3 localScale = base.transform.localScale;
		// Phase one grows the scale by waitTime, which rises 10 per second and is capped at 3. At
		// 60 fps this phase lasts 4 frames and adds about 0.67 to each axis.
		while (t < 0.065f)
		{
			if (!App.Instance.IsPaused)
			{
				waitTime += 10f * Time.unscaledDeltaTime;
				waitTime = Mathf.Min(waitTime, 3f);
				base.transform.localScale = localScale + Vector3.one * waitTime;
				t += Time.unscaledDeltaTime;
			}
			yield return null;
		}
		t = 0f;
		float tTime = 0.09f;
		while (t < tTime)
		{
			if (!App.Instance.IsPaused)
			{
                // Lerping from the current scale each frame eases the approach to the original
                // scale. The line after the loop then snaps to the exact original, and a 0.2 s
                // hold follows.
                base.transform.localScale = Vector3.Lerp(base.transform.localScale, localScale, t / tTime);
                t += Time.unscaledDeltaTime;
			}
			yield return null;
		}
		base.transform.localScale = localScale;
		t = 0f;
		while (t < 0.2f)
		{
			if (!App.Instance.IsPaused)
			{
				t += Time.unscaledDeltaTime;
			}
			yield return null;
		}
		yield break;
	}

	private IEnumerator moveEventStop()
	{
		float t = 0f;
		// Unlike the other move coroutines, this one keeps counting time while paused.
		while (t < this.LifeTime)
		{
			t += Time.unscaledDeltaTime;
			yield return null;
		}
		yield break;
	}

	private IEnumerator moveEventUp()
	{
		float t = 0f;
		while (t < this.LifeTime)
		{
			if (!App.Instance.IsPaused)
			{
				t += Time.unscaledDeltaTime;
				// Moves MoveSpeed local units per unscaled second.
				base.transform.localPosition += Vector3.up * this.MoveSpeed * Time.unscaledDeltaTime * 1f;
			}
			yield return null;
		}
		yield break;
	}

	private IEnumerator moveEventDown()
	{
		float t = 0f;
		while (t < this.LifeTime)
		{
			if (!App.Instance.IsPaused)
			{
				t += Time.unscaledDeltaTime;
				base.transform.localPosition += Vector3.down * this.MoveSpeed * Time.unscaledDeltaTime * 1f;
			}
			yield return null;
		}
		yield break;
	}
}

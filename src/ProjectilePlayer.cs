/*
 * Drives one projectile instance. Initialize clones the resource, binds the attribute to this
 * player and attaches the move, judge and perform components from the same GameObject. Play, with
 * an optional delay, starts the effect, shows the projectile and runs the move coroutine. When the
 * attribute raises OnActFinish, the effect stops and clear runs once the particles have had time
 * to die out.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePlayer : MonoBehaviour
{
	public GameObject ProjectileObj;
	public ParticleSystem FX;

	private ProjectileRes resource;
	private ProjectileAttr attribute;

	private Broadcaster.MIC onFinishMIC = new Broadcaster.MIC();
	public Broadcaster OnFinish { get { return this.onFinishMIC.Broadcaster; } }

	public void Initialize(ProjectileRes res, ProjectileAttr attr, Transform parent = null)
	{
		// Cloning keeps the component assignments below on this player's copy only.
		resource = res.Clone();
		attribute = attr;

		attribute.Player = this;
		// This subscription is what later schedules clear, so Initialize must run before Play.
		attribute.OnActFinish += stop;

		if (parent != null)
		{
			transform.parent = parent;
		}

		getProjectileBehaviorsComponents ();
	}

	private void getProjectileBehaviorsComponents()
	{
		ProjectileMove moveMethod = this.gameObject.GetComponent<ProjectileMove> ();
		ProjectileJudge judgeMethod = this.gameObject.GetComponent<ProjectileJudge> ();
		ProjectilePerform performMethod = this.gameObject.GetComponent<ProjectilePerform> ();

		resource.OnMove = moveMethod;
		resource.OnJudge = judgeMethod;
		resource.OnPerform = performMethod;
	}

	public void Play()
	{
		playFX ();

		StartCoroutine (resource.OnMove.ExecuteMove (resource, attribute));
	}

	public void Play(float startDelay)
	{
		// A zero or negative delay starts at once, like Play().
		if (startDelay > 0.0f)
		{
			StartCoroutine(playFXWithDelay(startDelay));
		}
		else
		{
			playFX ();
			StartCoroutine (resource.OnMove.ExecuteMove (resource, attribute));
		}
	}

	private IEnumerator playFXWithDelay(float startDelay)
	{
		yield return new WaitForSeconds (startDelay);

		playFX();
		StartCoroutine(resource.OnMove.ExecuteMove(resource, attribute));
	}

	private void playFX()
	{
		FX.Play ();
		ProjectileObj.SetActive (true);
	}

	private void stop()
	{
		stopFX ();
		// The delay lets particles already emitted finish before listeners are told.
		Invoke ("clear", getLifeTime ());
	}

	private void forceClear()
	{
		CancelInvoke ("clear");
		resource.StopAllBehaviors();
		stopFX ();
		clear ();
	}

	private void stopFX()
	{
		FX.Stop ();
		ProjectileObj.SetActive (false);
	}

	private void clear()
	{
		this.onFinishMIC.Say();
		attribute.OnProjectilePlayerDeath.Invoke (this);
		// A no-op handler stops a repeated clear from notifying earlier death listeners again.
		attribute.OnProjectilePlayerDeath = (ProjectilePlayer player) => {return;};
	}

	private float getLifeTime()
	{
		// Example: duration 2, max start lifetime 1 and simulation speed 2 give (2 + 1) * 0.5 +
		// 0.1 = 1.6 seconds.
		float fxDelay = (FX.main.duration + FX.main.startLifetime.constantMax) * (1.0f / FX.main.simulationSpeed) + 0.1f;
		return fxDelay;
	}

	public IEnumerator IsFXPlaying()
	{
		while (FX.isPlaying)
		{
			yield return null;
		}
	}

	public void ForceInActive()
	{
		this.stopFX ();
		this.gameObject.SetActive (false);
	}

	public void DestroyForce()
	{
		for (int i = 0; i < this.transform.childCount; i++)
		{
			// Destroy is deferred to the end of the frame, so childCount does not shrink during
			// this loop.
			Destroy (this.transform.GetChild (i).gameObject);
		}

		Destroy (this.gameObject);
	}

	void OnDestroy()
	{
		this.CancelInvoke ();
		this.StopAllCoroutines ();
	}
}

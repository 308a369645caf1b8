/*
 * Moves an item out from where it sits in a random direction, with a coroutine running on the item
 * itself. Drop moves in unscaled time, bouncing on a randomly picked floor until a hop is too weak
 * or its lifetime ends, then calls AfterDrop. Bounce moves in scaled time with shrinking hops,
 * waits a quarter second, then runs AfterBounce. Spread values are read when a coroutine starts,
 * so SetSpreadMinMax only affects later starts.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Bounce - Uncontrollable boundaries
/// Drop - Controllable boundaries (define lifeTime)
/// </summary>

public class BounceItem : MonoBehaviour
{
	private Vector2 spreadMin = new Vector2(-2.0f, 2.0f);
	private Vector2 spreadMax = new Vector2(2.0f, 3.0f);

	private const float boundPower = 0.5f;
	
	public void SetSpreadMinMax(Vector2 min, Vector2 max)
	{
		spreadMin = min;
		spreadMax = max;
	}

	public void StartBounce()
	{
		StartCoroutine(Bounce());
	}

	public void StartDrop()
	{
		StartCoroutine(Drop());
	}

	public IEnumerator Drop()
	{
		Vector3 itemPos = transform.position;

		// Launch speed is the random spread times 7.5, so a default y of 2 to 3 gives 15 to 22.5
		// units per second before upPower is added.
		Vector3 moveForce = new Vector3(
			Random.Range(spreadMin.x, spreadMax.x), Random.Range(spreadMin.y, spreadMax.y), 0) * 7.5f;

		float stopLifeTime = 1.5f + Random.value * 0.75f;
		float maxForce = moveForce.magnitude;

		float upPower = Random.Range(spreadMin.y, spreadMax.y) * boundPower;
		float bouncePower = upPower;
		float bounce = 0.4f + Random.value * 0.1f;

		float groundY = GameHost.GameScreen.BattleOffsetLeftBottom.y;
		float bounceMax = groundY + 4.0f;
		// An item spawned more than 4 units above the battle floor lands on a random line between
		// 0.5 and 4 units up; a lower item lands 0.2 above its start.
		float fakeGround = itemPos.y > bounceMax ? Random.Range(groundY + 0.5f, bounceMax) : itemPos.y + 0.2f;
		

		const float gravity = 9.8f;
		float elapsed = 0f;
		for(; elapsed < stopLifeTime; )
		{
			Vector3 tempV = moveForce;
			tempV.y += upPower;
			transform.position += tempV * Time.unscaledDeltaTime;
			moveForce.x = Mathf.Lerp(moveForce.x, 0f, Time.unscaledDeltaTime * 1f);
			// Upward speed drops by 9.8 squared, about 96 units per second, each second.
			upPower -= gravity * gravity * Time.unscaledDeltaTime;

			if(transform.position.y <= fakeGround)
			{
				moveForce.y *= bounce;
				moveForce.x *= bounce * 1.5f;

				// Each landing restarts the hop from the shrinking bouncePower plus a fifth of the
				// speed just reached, and bounce shrinks by 15% so later hops fade.
				upPower = bouncePower + -upPower * 0.2f;
				bounce *= 0.85f;
				bouncePower *= bounce;

				if(upPower < 0.1f)
				{
					upPower = 0f;
					bounce = 0f;
					yield return new WaitForSeconds(0.5f + Random.value * 1.0f);
					break;
				}
			}

			elapsed += Time.deltaTime;
			yield return null;
		}
		AfterDrop();
	}

	public IEnumerator Bounce()
	{
		Vector3 itemPos = transform.position;

		Vector3 moveForce = new Vector3(
			Random.Range(spreadMin.x, spreadMax.x), Random.Range(spreadMin.y, spreadMax.y), 0) * 0.5f;
		float maxForce = moveForce.magnitude;

		float upPower = (3f + Random.value * 3f) * 0.5f;
		float bouncePower = upPower;
		float bounce = 0.6f + Random.value * 0.3f;
		float maxHeight = bouncePower * bounce;
		float ground = -bouncePower * 0.8f;

		const float gravity = -9.8f;
		for(; maxHeight > 0.001f;)
		{
			Vector3 tempV = moveForce;
			tempV.y += upPower;
			transform.position = transform.position + (tempV * Time.deltaTime);
			moveForce.x = Mathf.Lerp(moveForce.x, 0f, Time.deltaTime * 1f);
			upPower += gravity  * Time.deltaTime;

			// A landing is when the falling speed passes ground, which starts at 80% of the launch
			// speed. For example, bouncePower 2 and bounce 0.7 give ground -1.6 and a next hop of
			// 1.4, and then bounce 0.49 cuts ground to about -0.78 and maxHeight to about 0.69.
			if(upPower <= ground)
			{
				upPower = maxHeight;
				bounce *= bounce;
				ground *= bounce;
				maxHeight *= bounce;
			}
			yield return null;
		}
      
		for(float elapsedTime = 0f; elapsedTime < 0.25f;)
		{
			elapsedTime += Time.deltaTime;
			yield return null;
		}
		yield return AfterBounce();
	}

	protected virtual IEnumerator AfterBounce()
	{
		yield return null;
	}
	
	protected virtual void AfterDrop()
	{}

	protected virtual bool DoOnParabolic()
	{
		return false;
	}

	protected virtual bool DoOnStraight()
	{
		return false;
	}

	void OnDestroy()
	{
		StopAllCoroutines();
	}
}

/*
 * Plays the boss screen warning once, the first time the rightmost beast passes a point 75 units
 * left of the boss area. Initialize must run first to set that point and the finder.
 * DetectWarningFXPlay starts one polling coroutine per frame; AllStop stops it and clears both
 * flags so detection can start again.
 */
using System.Collections;
using UnityEngine;
using App_DB;

public class BossWarningFXHandler : MonoBehaviour
{
	private Vector3 warningDetectPos;

	private bool isStartWarningFX = false;
	private bool isPlayWarningFX = false;

	BattleBeastFinder finder;

    public void Initialize()
	{
		WreckSpawnZones spawnZones = App.Instance.MapElements.WreckSpawnZones;
		warningDetectPos = spawnZones.BossArea.position;
		warningDetectPos.x -= 75;

		finder = GameHost.BattleBeastGenerator.Finder;
    }

	public void DetectWarningFXPlay()
	{
		if (isStartWarningFX == true)
		{
			return;
		}

		StartCoroutine(startDetect());
	}

	IEnumerator startDetect()
	{
		isStartWarningFX = true;
		while (isPlayWarningFX == false)
		{
			// Yields before checking, so the first check happens on the next frame.
			yield return null;

			Beast beast = finder.FindMostRightSideBeast;
			if (beast == null)
			{
				continue;
			}

			if (beast.transform.position.x <= warningDetectPos.x)
			{
				continue;
			}

			isPlayWarningFX = true;
			GameHost.Bind.Battle.BossScreenWarning.Play();
		}
	}

	public void AllStop()
	{
		StopAllCoroutines();
		isPlayWarningFX = false;
		isStartWarningFX = false;
	}

	private void OnDestoy()
	{
		AllStop();
	}

	private void OnDrawGizmos()
	{
	}
}

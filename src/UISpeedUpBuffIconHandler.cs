/*
 * Tracks which of two speed-up sources is active, indexed by the eSpeedUpAcquirePath value, and
 * shows the buff icon while either one is on.
 */
using UnityEngine;

public class UISpeedUpBuffIconHandler : MonoBehaviour
{
	public GameObject SpeedUpBuffIconObj;
	private UIBuffSpeedUpRate buffSpeedUpRate;

	private bool[] activeBuffState;

	void Awake()
	{
		buffSpeedUpRate = SpeedUpBuffIconObj.GetComponent<UIBuffSpeedUpRate>();
		// Two slots, so path values must be 0 or 1.
		activeBuffState = new bool[2];
		SpeedUpBuffIconObj.SetActive(false);
	}

	public bool GetBuffIconActiveState(eSpeedUpAcquirePath path)
	{
		int pathIndex = (int)path;
		return activeBuffState[pathIndex];
	}

	public void ActiveBuffIcon(eSpeedUpAcquirePath path)
	{
		int pathIndex = (int)path;
		activeBuffState[pathIndex] = true;

		// Both paths on shows x3; otherwise x2.
		if (activeBuffState[0] && activeBuffState[1])
			buffSpeedUpRate.SetSpeedText("3");
		else
			buffSpeedUpRate.SetSpeedText("2");


		SpeedUpBuffIconObj.SetActive(true);
	}

	public void InActiveBuffIcon(eSpeedUpAcquirePath path)
	{
		int pathIndex = (int)path;
		activeBuffState[pathIndex] = false;

		if (!activeBuffState[0] && !activeBuffState[1])
		{
			buffSpeedUpRate.SetSpeedText("3");
			SpeedUpBuffIconObj.SetActive(false);
		}
		else
			buffSpeedUpRate.SetSpeedText("2");
	}
}

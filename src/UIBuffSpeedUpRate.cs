/*
 * Shows a speed multiplier in the first child Text, prefixed with x.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBuffSpeedUpRate : MonoBehaviour
{
	private Text text;

	void Awake()
	{
		text = gameObject.GetComponentInChildren<Text>();
	}

	public void SetSpeedText(string speedVal)
	{
		text.text = "x" + speedVal;
	}
}

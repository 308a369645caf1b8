/*
 * Base for one ending cut: Ending runs its three coroutine stages in order, and by default each
 * stage only waits one frame.
 */
using System.Collections;

using UnityEngine;

public class EndingCut : MonoBehaviour
{
	public App App { get { return App.Instance; } }

	public virtual IEnumerator PrepareScene()
	{
		yield return null;
	}

	public virtual IEnumerator PlayScene()
	{
		yield return null;
	}

	public virtual IEnumerator ClearScene()
	{
		yield return null;
	}
}

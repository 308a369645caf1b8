/*
 * Chooses the shown or hidden idle pose on enable, depending on whether beasts are queued.
 */
using UniRx;
using UnityEngine;

public class UILaneESCAnimation : MonoBehaviour
{
    public Animator ESCAnim;

    private void OnEnable()
    {
		if(UserProperty.BeastEscQueue.Count > 0)
		{
			ESCAnim.Play("ShowIdle");
		}
		else
		{
			ESCAnim.Play("HideIdle");
		}
    }
}

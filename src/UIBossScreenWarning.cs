/*
 * Boss warning overlay that is hidden at start. Play shows it and runs the animator's Intro state,
 * End hides it, and two methods play the intro and alert sounds.
 */
using UnityEngine;

public class UIBossScreenWarning : MonoBehaviour
{
	public Animator Screen;

	private void Start ()
	{
		gameObject.SetActive( false );
	}

	public void Play ()
	{
		gameObject.SetActive( true );
		Screen.Play( "Intro" );
	}

	public void PlayIntroSound()
	{
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Boss_intro");
	}

	public void PlayBeepSound()
	{
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Boss_Alert");
	}

	public void End ()
	{
		gameObject.SetActive( false );
	}
}

/*
 * Shuts down a lobby particle effect: it stops emission, removes the live particles and hides the
 * effect's object.
 */
using UnityEngine;

public class BeastLobbyFXControl : MonoBehaviour {

	public ParticleSystem FX = null;

	//---------------
	// Public method
	//---------------
	public void OffFXOnLobby()
	{
		FX.Stop();
		FX.Clear();
		FX.gameObject.SetActive(false);
	}
}

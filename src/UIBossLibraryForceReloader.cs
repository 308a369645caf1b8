/*
 * Refreshes every boss library item whenever this object becomes enabled.
 */
using UnityEngine;

public class UIBossLibraryForceReloader : MonoBehaviour 
{	
	void OnEnable () 
	{
		GameHost.LobbyRuler.BossLibrary.ReloadInfo();
	}
}

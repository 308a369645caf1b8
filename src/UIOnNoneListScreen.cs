/*
 * Puts every lobby lane slot into the enabled state while this object is active, and into the
 * disabled state when it deactivates.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOnNoneListScreen : MonoBehaviour {

    private void OnEnable()
    {
        GameHost.LobbyRuler.BattleSlot.SetAllLaneSlotEnableState();
    }

    private void OnDisable()
    {
        GameHost.LobbyRuler.BattleSlot.SetAllLaneSlotDisableState();
    }
}

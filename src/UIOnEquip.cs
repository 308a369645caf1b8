/*
 * While this object is enabled, the lobby's lane slots show their role colors; disabling it hides
 * them again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOnEquip : MonoBehaviour
{
    private void OnEnable()
    {
        GameHost.LobbyRuler.BattleSlot.SetAllLaneSlotShowRoleColor();
    }

    private void OnDisable()
    {
        GameHost.LobbyRuler.BattleSlot.SetAllLaneSlotHideRoleColor();
    }
}

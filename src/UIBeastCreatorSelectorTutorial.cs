/*
 * Shows a pointer at the creator selector button until the player toggles the creator upgrade, and
 * then marks the tutorial cleared and hides. It stays hidden if the tutorial is already cleared or
 * the creator upgrade level is zero.
 */
using System.Collections;
using UnityEngine;

public class UIBeastCreatorSelectorTutorial : MonoBehaviour
{
    public void ShowTutorial()
    {
        bool isEnableSelector = UserProperty.LobbyFuncLevel[eLobbyStatus.CreatorUpgrade].Value > 0;
        if (UserProperty.IsClearedTutorialCreatorSelector || isEnableSelector == false)
        {
            gameObject.SetActive(false);
            return;
        }

        transform.position = GameHost.Bind.Lobby.BeastCreateSelector.SelectButton.transform.position;
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(WaitForSwitch());
    }

    // Cleared once the player switches the creator with the selector it points at.
    IEnumerator WaitForSwitch()
    {
        bool isUpgrade = UserProperty.ActiveCreatorUpgrade;
        // A change of the flag in either direction counts as a switch.
        while (UserProperty.ActiveCreatorUpgrade == isUpgrade)
        {
            yield return null;
        }

        UserProperty.IsClearedTutorialCreatorSelector = true;
        gameObject.SetActive(false);
    }
}

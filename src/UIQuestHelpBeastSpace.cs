/*
 * Adds a click handler to this object's Button. It opens the shared help window with a fixed icon
 * id and description id and an empty close callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIQuestHelpBeastSpace : MonoBehaviour
{
    private Button SelfButton;

    void Start()
    {
        SelfButton = GetComponent<Button>();
        SelfButton.onClick.AddListener(delegate {
            int iconID = 50300010;
            int descID = 50609112;
            UIHelpWindow helpWindow = GameHost.Bind.Lobby.HelpWindow;
            helpWindow.ShowWindow(iconID, descID, delegate {
            });
        });
    }
}

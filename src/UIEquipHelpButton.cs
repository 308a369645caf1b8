/*
 * On Start, wires the attached Button to open the help window with a fixed subject and content
 * text ID and an empty follow-up action.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class UIEquipHelpButton : MonoBehaviour
{
    public UIEquipHelpWindow HelpWindow;

    private Button SelfButton;

    // Use this for initialization
    void Start()
    {
        SelfButton = GetComponent<Button>();
        SelfButton.onClick.AddListener(() =>
		{
            int subject = 1901100;
            int contentID = 1901102;
			HelpWindow.ShowWindow(subject, contentID, () => { });
		});
    }
}

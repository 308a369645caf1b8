/*
 * Refreshes the beast book every time this object becomes enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBookBeastForceReloader : MonoBehaviour
{
    void OnEnable()
    {
        GameHost.LobbyRuler.BookBeast.ReloadInfo();
    }
}

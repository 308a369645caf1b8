/*
 * Tab bar that keeps one tab selected at a time. Selecting a button tints it, turns its own
 * objects on and its hidden objects off, does the reverse for every other tab, sets the lobby
 * camera's clip planes and plays a sound. Start hides any tab button named FreeAD and picks the
 * starting tab, and the index helpers map tab positions to buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UITabMenu : MonoBehaviour
{
    [Serializable]
    public class CameraPlane
    {
        /// <summary>
        /// When this is false, the tab sets the lobby camera's fixed planes of 0.3 and 50 instead
        /// of these values.
        /// </summary>
        public bool CutPlane = true;

        public float NearPlane = 15f;

        public float FarPlane = 50f;
    }

    [Serializable]
    public class TabGroup
    {
        public Button Button;

        /// <summary>
        /// Turned on when this tab is selected and off when another tab is; DeactiveObjs get the
        /// opposite.
        /// </summary>
        public GameObject[] ActiveObjs;

        public GameObject[] DeactiveObjs;

        public CameraPlane CameraInfo;

        /// <summary>
        /// When empty, the shared Lobby_WindowOpen sound is played.
        /// </summary>
        public string OnActiveSoundName;
    }

    public TabGroup[] TabElements;

    public Color SelectedColor = Color.white;

    public Color NoSelectedColor = new Color(0f, 0f, 0f, 0f);

    public bool IsShopTab;

    private Button currentButton;

    /// <summary>
    /// Counts tab activations between forced garbage collections.
    /// </summary>
    private int buffer;

    private void Start()
    {
        for (int i = 0; i < this.TabElements.Length; i++)
        {
            if (this.TabElements[i].Button.name == "FreeAD")
            {
                this.TabElements[i].Button.gameObject.SetActive(false);
            }
        }
        // Shop tabs open the second tab when the network is available, so they need at least two
        // elements; without network, and for other menus, the first tab opens.
        if (!this.IsShopTab)
        {
            this.OnActiveTab(this.TabElements[0].Button);
        }
        else if (PhoneInfo.IsEnableNetwork)
        {
            this.OnActiveTab(this.TabElements[1].Button);
        }
        else
        {
            this.OnActiveTab(this.TabElements[0].Button);
        }
    }

    public bool IsSelectedTabIndex(int index)
    {
        Debug.Log("UITabMenu selected index " + index);
        // Compares against the last button passed to OnActiveTab, which is stored even if it
        // matched no tab.
        return this.currentButton == this.TabElements[index].Button;
    }

    public void RequestActiveTab(int index)
    {
        this.OnActiveTab(this.TabElements[index].Button);
    }

    public Button GetButtonIndex(int index)
    {
        return this.TabElements[index].Button;
    }

    public void OnActiveTab(Button bttn)
    {
        Debug.Log("UITabMenu selected " + bttn.name);
        // Over ten calls buffer runs from 1 to 10; the eleventh call makes it 11, runs GC.Collect
        // and resets it to 0, so collection happens on every eleventh activation.
        this.buffer++;
        if (this.buffer > 10)
        {
            GC.Collect();
            this.buffer = 0;
        }
        // Tabs are handled in array order, so if an object appears in several tabs' lists, the
        // last tab processed decides its active state.
        for (int i = 0; i < this.TabElements.Length; i++)
        {
            if (this.TabElements[i].Button == bttn)
            {
                this.TabElements[i].Button.image.color = this.SelectedColor;
                GameObject[] activeObjs = this.TabElements[i].ActiveObjs;
                for (int j = 0; j < activeObjs.Length; j++)
                {
                    GameObject gameObject = activeObjs[j];
                    gameObject.SetActive(true);
                }

                GameObject[] deactiveObjs = this.TabElements[i].DeactiveObjs;
                for (int k = 0; k < deactiveObjs.Length; k++)
                {
                    GameObject gameObject2 = deactiveObjs[k];
                    gameObject2.SetActive(false);
                }
                // All tabs share the lobby camera, so each selection sets both planes explicitly.
                if (this.TabElements[i].CameraInfo.CutPlane)
                {
                    App.Instance.LobbyCamera.nearClipPlane = this.TabElements[i].CameraInfo.NearPlane;
                    App.Instance.LobbyCamera.farClipPlane = this.TabElements[i].CameraInfo.FarPlane;
                }
                else
                {
                    App.Instance.LobbyCamera.nearClipPlane = 0.3f;
                    App.Instance.LobbyCamera.farClipPlane = 50f;
                }
                if (!string.IsNullOrEmpty(this.TabElements[i].OnActiveSoundName))
                {
                    App.Instance.Sound.Fx.Play(eSFXType.UI, this.TabElements[i].OnActiveSoundName, 0f, false);
                }
                else
                {
                    App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowOpen", 0f, false);
                }
            }
            else
            {
                this.TabElements[i].Button.image.color = this.NoSelectedColor;
                GameObject[] activeObjs2 = this.TabElements[i].ActiveObjs;
                for (int l = 0; l < activeObjs2.Length; l++)
                {
                    GameObject gameObject3 = activeObjs2[l];
                    gameObject3.SetActive(false);
                }
                GameObject[] deactiveObjs2 = this.TabElements[i].DeactiveObjs;
                for (int m = 0; m < deactiveObjs2.Length; m++)
                {
                    GameObject gameObject4 = deactiveObjs2[m];
                    gameObject4.SetActive(true);
                }
            }
        }
        this.currentButton = bttn;
    }
}

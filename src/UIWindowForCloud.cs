/*
 * Holds the text fields that show a server save summary and a local save summary side by side:
 * stage, level, meat, gold and candy. Each side has its own select button. The class contains no
 * logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowForCloud : MonoBehaviour
{
    public Text ServerInfo;

    public Text ServerStage;
    public Text ServerLevel;
    public Text ServerMeat;
    public Text ServerGold;
    public Text ServerCandy;
    public Button SelectServer;

    /// <summary>
    /// The Space attribute only adds a gap in the Inspector between the server group and the local
    /// group.
    /// </summary>
    [Space(10f)]
    public Text LocalStage;
    public Text LocalLevel;
    public Text LocalMeat;
    public Text LocalGold;
    public Text LocalCandy;
    public Button SelectLocal;
}

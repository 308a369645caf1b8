/*
 * Shows the last twelve characters of PhoneInfo.UID, upper-cased, in the Text on this GameObject;
 * the UID needs at least twelve characters.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.Belmerel.GameCore.Framework;

public class UIOptionUserID : MonoBehaviour {
    void Awake()
    {
        Text rt = this.gameObject.GetComponent<Text>();
        string uid = PhoneInfo.UID;
        string refuid = uid.Substring(uid.Length - 12, 12);
        refuid = refuid.ToUpper();
        rt.text = refuid;
    }
}

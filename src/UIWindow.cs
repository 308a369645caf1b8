/*
 * UIWindowElement copies a UIWindowInfo onto a dialog. It sizes the panel and sets the title and
 * body. It shows or hides each of three buttons with its label and callback, places an optional
 * margin object, and shows at most one resource icon with its amount. UIWindowInfo holds those
 * settings with their defaults.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIWindowElement : MonoBehaviour {
    public RectTransform Target;
    public Text Title;
    public Text Content;
    public Text LBttnText, MBttnText, RBttnText;
    public GameObject GoldIcon, CandyIcon, MeatIcon;
    public Text GoldAmount, CandyAmount, MeatAmount;
    public Button LButton, MButton, RButton;
    public GameObject Margin;
    public Action LBttnAction, MBttnAction, RBttnAction;

    public void SetText(UIWindowInfo info) {
        Target.sizeDelta = new Vector2(info.WidthSize, info.HeightSize);
        Title.text = info.Title;
        Content.text = info.Content;

        if (info.LBActive) {
            LButton.gameObject.SetActive(true);
            LBttnText.text = info.LBttnText;
            LBttnAction = info.LBttnAction;
        }
        else {
            LButton.gameObject.SetActive(false);
        }

        if (info.MBActive) {
            MButton.gameObject.SetActive(true);
            MBttnText.text = info.MBttnText;
            MBttnAction = info.MBttnAction;
        }
        else {
            MButton.gameObject.SetActive(false);
        }

        if (info.RBActive) {
            RButton.gameObject.SetActive(true);
            RBttnText.text = info.RBttnText;
            RBttnAction = info.RBttnAction;
        }
        else {
            RButton.gameObject.SetActive(false);
        }

        // MarginPos is a sibling index, so it sets where the margin sits among its parent's
        // children.
        if (info.UseMargin) {
            Margin.transform.SetSiblingIndex(info.MarginPos);
            Margin.SetActive(true);
        }
        else {
            Margin.SetActive(false);
        }

        // The amount is formatted once with the gold formatter and used for whichever icon is
        // shown. Gold wins over candy and candy over meat, and when none is set all three icons
        // are hidden.
        var resource = App.Instance.Lang.Gold(info.ResourceAmount, false);
        if (info.ShowGold) {
            GoldIcon.SetActive(true);
            CandyIcon.SetActive(false);
            MeatIcon.SetActive(false);
            GoldAmount.text = resource;
        }
        else if (info.ShowCandy) {
            GoldIcon.SetActive(false);
            CandyIcon.SetActive(true);
            MeatIcon.SetActive(false);
            CandyAmount.text = resource;
        }
        else if (info.ShowMeat) {
            GoldIcon.SetActive(false);
            CandyIcon.SetActive(false);
            MeatIcon.SetActive(true);
            MeatAmount.text = resource;
        }
        else {
            GoldIcon.SetActive(false);
            CandyIcon.SetActive(false);
            MeatIcon.SetActive(false);
        }
    }
}

public class UIWindowInfo {
    public bool IsQuitGameWindow = false;
    public string Title;
    public string Content;
    public string LBttnText, MBttnText, RBttnText;
    public bool ShowGold, ShowCandy, ShowMeat;
    public double ResourceAmount;

    /// <summary>
    /// The defaults give a 150 by 100 panel with the left and right buttons on and the middle one
    /// off.
    /// </summary>
    public int WidthSize = 150;
    public int HeightSize = 100;
    public bool LBActive = true, RBActive = true, MBActive = false;
    public bool UseMargin = false;
    public int MarginPos = 1;
    public Action LBttnAction, MBttnAction, RBttnAction, BackAction;
}

/*
 * Declares a row type that adds no members to UIShopGamePartItem.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIShopGamePartGoldItem : UIShopGamePartItem
{

}

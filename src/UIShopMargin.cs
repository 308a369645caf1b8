/*
 * Holds references to a section divider's two lines and title.
 */
using UnityEngine;

public class UIShopMargin : MonoBehaviour
{
	public GameObject LineLeft;
	public GameObject TitleObj;
	public UIStringController GroupTitle;
	public GameObject LineRight;
}

/*
 * Shows a timed tooltip for an equipment item. ShowItemInfo places the panel at a world point,
 * picks a pivot corner from where that point lies, fills in the name and stat line, and starts
 * ShowEvent. The coroutine waits two frames while the content size fitter measures the
 * description. If the panel would cross the edge held in boarder, it narrows and heightens the
 * description, then sizes the panel and swaps the transparent start colours for the real ones.
 * After 3.5 seconds of unpaused real time the object hides itself, and OnDisable resets the
 * colours and stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIEquipItemInfo : MonoBehaviour
{
	/// <summary>
	/// Set in ShowItemInfo from the item level, but applied only once ShowEvent has settled the
	/// layout.
	/// </summary>
	private Color nameColor
	{
		get;
		set;
	}

	private void Awake()
	{
		// The localizer is cached for GetItemDescript, and the tooltip starts hidden until
		// ShowItemInfo activates it.
		this.Lang = App.Instance.Lang;
		base.gameObject.SetActive(false);
	}

	public void ShowItemInfo(Vector2 pos, int itemID, int itemLevel)
	{
		Vector2 pivot = Vector2.zero;
		// A point right of x = 0 gets a right-edge pivot, so the panel grows leftward. isLeftPivot
		// records which edge ShowEvent must test for overflow.
		if (pos.x > 0f)
		{
			pivot.x = 1f;
			this.isLeftPivot = false;
		}
		else
		{
			pivot.x = 0f;
			this.isLeftPivot = true;
		}
		// Above y = 21 the panel hangs from a top pivot 1.3 below the point; otherwise it rises
		// from a bottom pivot 1.3 above it.
		if (pos.y > 21f)
		{
			pos.y -= 1.3f;
			pivot.y = 1f;
		}
		else
		{
			pos.y += 1.3f;
			pivot.y = 0f;
		}
		this.InfoRect.pivot = pivot;
		base.transform.position = pos;
		// Setting the world position can leave a non-zero local z, so it is zeroed to keep the
		// panel on the canvas plane.
		Vector3 localPosition = base.transform.localPosition;
		localPosition.z = 0f;
		base.transform.localPosition = localPosition;
		// Everything goes fully transparent while the layout is still being measured, so the
		// unsized panel is never visible.
		this.Panel.color = this.startColor;
		this.ItemName.color = this.startColor;
		this.ItemDescript.color = this.startColor;
		this.NameOutLine.effectColor = this.startColor;
		this.DescriptOutLine.effectColor = this.startColor;
		this.descStr = this.GetItemDescript(itemID, itemLevel);
		// This is the furthest anchored x the description may reach from the canvas centre. For
		// example, a canvas 354 wide gives 177 − 5 − 4 = 168.
		this.boarder = GameHost.Bind.Lobby.CanvasRect.rect.width * 0.5f - 5f - this.margin.x;
		// The description is reset to one 17.5 line and a width of 1; the PreferredSize fit then
		// widens it to the text's one-line width.
		this.DescriptRect.sizeDelta = new Vector2(1f, 17.5f);
		UIEquip equipMaster = GameHost.LobbyRuler.EquipMaster;
		this.ItemName.text = equipMaster.GetItemFullNameSet(itemID, itemLevel);
		this.ItemDescript.text = this.descStr;
		this.DescriptFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
		this.nameColor = equipMaster.GetLevelColor(itemLevel);
		// A previous ShowEvent is stopped so its timer cannot hide this new tooltip early.
		base.StopAllCoroutines();
		base.gameObject.SetActive(true);
		base.StartCoroutine(this.ShowEvent());
	}

	private IEnumerator ShowEvent()
	{
		float duration = 0f;
		// After one frame the fitter has applied the preferred width. It is then released so the
		// width can be set by hand without being overridden.
		yield return null;
		this.DescriptFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
		yield return null;
		if (this.isLeftPivot)
		{
			// With a left pivot, the right edge is panel x + margin + width. Past boarder, the
			// width shrinks by the overflow and the height becomes 2 + (int)(overflow / new width)
			// lines. Example: boarder 168, x 0, width 300 gives edge 304, overflow 136, width 164,
			// (int)(136/164) = 0, so 2 lines and height 35.
			float descWith = this.InfoRect.anchoredPosition.x + this.margin.x;
			float infoWith = descWith + this.DescriptRect.sizeDelta.x;
			if (infoWith > this.boarder)
			{
				float overWith = infoWith - this.boarder;
				float descFitWith = this.DescriptRect.sizeDelta.x - overWith;
				float descFitHeight = (float)(2 + (int)(overWith / descFitWith)) * 17.5f;
				this.DescriptRect.sizeDelta = new Vector2(descFitWith, descFitHeight);
			}
		}
		else
		{
			// The right pivot mirrors this: the left edge is panel x − margin − width, and it is
			// tested against −boarder.
			float descWith2 = this.InfoRect.anchoredPosition.x - this.margin.x;
			float infoWith2 = descWith2 - this.DescriptRect.sizeDelta.x;
			if (infoWith2 < -this.boarder)
			{
				float overWith2 = -infoWith2 - this.boarder;
				float descFitWith2 = this.DescriptRect.sizeDelta.x - overWith2;
				float descFitHeight2 = (float)(2 + (int)(overWith2 / descFitWith2)) * 17.5f;
				this.DescriptRect.sizeDelta = new Vector2(descFitWith2, descFitHeight2);
			}
		}
		// Width is the description plus a margin on each side. Height is the description's offset
		// below the panel top, plus its height, plus the vertical margin.
		float fitWith = this.DescriptRect.sizeDelta.x + this.margin.x * 2f;
		float fitHeight = Mathf.Abs(this.DescriptRect.anchoredPosition.y) + this.DescriptRect.sizeDelta.y + this.margin.y;
		this.InfoRect.sizeDelta = new Vector2(fitWith, fitHeight);
		this.Panel.color = this.PanelColor;
		this.ItemName.color = this.nameColor;
		this.ItemDescript.color = this.DescriptColor;
		this.NameOutLine.effectColor = this.OutlineColor;
		this.DescriptOutLine.effectColor = this.OutlineColor;
		duration = 0f;
		// The timer counts unscaled time and stops counting while the app is paused, so a pause
		// never expires the tooltip.
		while (duration < 3.5f)
		{
			while (App.Instance.IsPaused)
			{
				yield return null;
			}
			duration += Time.unscaledDeltaTime;
			yield return null;
		}
		base.gameObject.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Runs whenever the tooltip is hidden, including its own timeout. Colours return to
	/// transparent so the next show starts invisible again.
	/// </summary>
	private void OnDisable()
	{
		base.gameObject.SetActive(false);
		this.Panel.color = this.startColor;
		this.ItemName.color = this.startColor;
		this.ItemDescript.color = this.startColor;
		this.NameOutLine.effectColor = this.startColor;
		this.DescriptOutLine.effectColor = this.startColor;
		base.StopAllCoroutines();
	}

	/// <summary>
	/// Word 1900000 is a format applied to word 1900001. The result is another format that takes
	/// the stat colour, stat name, value colour and value. The stat is shown as a percent, e.g.
	/// 0.125 becomes "12.5" under "#,##0.##".
	/// </summary>
	private string GetItemDescript(int itemID, int itemLevel)
	{
		string FormatStat = this.Lang.Word(1900000);
		string StatName = string.Format(FormatStat, this.Lang.Word(1900001));
		EquipItemDB equip = GameHost.GameDB.EquipItemDic[itemID];
		int statNameID = equip.GetStatNameID();
		string NameValue = this.Lang.Word(statNameID);
		eStat eStatType;
		float statValue = equip.GetStatValue(itemLevel, out eStatType);
		float percent = statValue * 100f;
		// The colours go in as eight-digit RGBA hex strings without a leading '#'.
		string StatColor = ColorUtility.ToHtmlStringRGBA(new Color(1f, 0.8f, 0.7f, 1f));
		string ValueColor = ColorUtility.ToHtmlStringRGBA(new Color(0.8f, 0.8f, 1f, 1f));
		string result = string.Format(StatName, new object[]
		{
			StatColor,
			NameValue,
			ValueColor,
			string.Format("{0:#,##0.##}", percent)
		});
		return result;
	}

	public RectTransform InfoRect;

	public Image Panel;

	public Text ItemName;

	public Text ItemDescript;

	public RectTransform NameRect;

	public RectTransform DescriptRect;

	public ContentSizeFitter DescriptFitter;

	public Outline NameOutLine;

	public Outline DescriptOutLine;

	public Color PanelColor;

	public Color DescriptColor;

	public Color OutlineColor;

	private App.Localize Lang;

	private Color startColor = new Color(0f, 0f, 0f, 0f);

	/// <summary>
	/// x is the horizontal padding on each side of the description; y is the padding below it.
	/// </summary>
	private Vector2 margin = new Vector2(4f, 5f);

	/// <summary>
	/// Every ShowItemInfo call overwrites this from the canvas width.
	/// </summary>
	private float boarder = 173f;

	private bool isLeftPivot = true;

	private const float descLineHeight = 17.5f;

	private string descStr;
}

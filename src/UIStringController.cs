/*
 * Localizes a UI Text by loading a format template through a string ID, filling it with a cached
 * number, a pair of numbers or a string, and applying a per-language font style. Awake captures
 * the Text's own settings as the fallback style and applies the phone language. It also subscribes
 * to language changes, so the template, style and last cached value are applied again; OnDestroy
 * unsubscribes. Style lookup tries this component's sets first, then the shared UIElements sets,
 * then the captured defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UIStringController : MonoBehaviour
{
    /// <summary>
    /// Records which setter ran last, so a language change formats the text again with the same
    /// kind of value.
    /// </summary>
    public enum ValueType
    {
        NoValueType,
        Digit,
        Skill,
        String
    }
    /// <summary>
    /// Inspector ID that Awake copies into stringID; -1 means no localized word is loaded.
    /// </summary>
    public int StringID = -1;

    [SerializeField]
    public LangFontStyle[] ParticularFontSet;

    /// <summary>
    /// Text settings captured in Awake, used when a style set leaves a size at zero or when no set
    /// exists for the language.
    /// </summary>
    private CharStyleSet defaultSet = default(CharStyleSet);

    private UIStringController.ValueType strValueType;

    private Text selfText;

    private int stringID;

    private string cachedStrValue;

    private double cachedDigitValueOne;

    private double cachedDigitValueTwo;

    /// <summary>
    /// Localized template that every value setter passes to string.Format.
    /// </summary>
    private string originText;

    private RectTransform selfTransform;

    private bool isInitialized;

    /// <summary>
    /// Starts as an empty delegate, so OnDestroy can call it even if Awake never subscribed.
    /// </summary>
    private Action canceler = delegate { };

    private Dictionary<eLang, CharStyleSet> fontStyleSetDic = new Dictionary<eLang, CharStyleSet>();

    private bool forceResetData;

    public double Value
    {
        // Requires Awake to have run so that selfText is set; with ShortValue on, the number is
        // first converted by the language's Unit formatter.
        set
        {
            this.strValueType = ValueType.Digit;
            this.cachedDigitValueOne = value;
            if (!this.ShortValue)
            {
                this.selfText.text = string.Format(this.originText, this.cachedDigitValueOne);
            }
            else
            {
                string text = App.Instance.Lang.Unit(this.cachedDigitValueOne);
                this.selfText.text = string.Format(this.originText, text);
            }
        }
    }

    public bool ShortValue { get; set; }

    private UIElements UIElements
    {
        // In play mode it prefers the app's instance and loads the named asset only when that is
        // null; in the editor it always loads the asset.
        get
        {
            if (Application.isPlaying)
            {
                if (App.Instance.UIElements == null)
                {
                    return Assets.GetElement<UIElements>("UIElements");
                }
                return App.Instance.UIElements;
            }
            else
            {
                return Assets.GetElement<UIElements>("UIElements");
            }
        }
    }

    public void ForceInitialize()
    {
        ChangeStringID(this.StringID);
    }

    /// <summary>
    /// Runs Awake first if needed; an ID of -1 stores the ID but leaves the current template and
    /// text unchanged.
    /// </summary>
    public void ChangeStringID(int _stringID)
    {
        if (!this.isInitialized)
        {
            this.Awake();
        }
        this.stringID = _stringID;
        if (this.stringID != -1)
        {
            this.originText = App.Instance.Lang.Word(this.stringID);
            this.selfText.text = this.originText;
        }
    }

    public void SetSkillValue(double v1, double v2)
    {
        // Skill values are always shown unshortened.
        this.ShortValue = false;
        this.strValueType = ValueType.Skill;
        this.cachedDigitValueOne = v1;
        this.cachedDigitValueTwo = v2;
        this.selfText.text = string.Format(this.originText, this.cachedDigitValueOne, this.cachedDigitValueTwo);
    }

    /// <summary>
    /// Text set here is not cached, so a later language change overwrites it whenever a string ID
    /// or a cached value applies.
    /// </summary>
    public void SetText(string txt)
    {
        this.selfText.text = txt;
    }

    public void SetTextValue(string txt)
    {
        this.strValueType = ValueType.String;
        this.cachedStrValue = txt;
        this.selfText.text = string.Format(this.originText, txt);
    }

    private void ResetTextFontData()
    {
        // Runs only while forceResetData is set and then clears it, because the size adjustment
        // adds to the current size and would stack on a second run.
        if (this.forceResetData)
        {
            CharStyleSet defaultFontStyleSet = this.UIElements.DefaultFontStyleSet;
            this.selfText.font = defaultFontStyleSet.Font;
            this.selfText.fontStyle = defaultFontStyleSet.FontStyle;
            this.selfText.fontSize += defaultFontStyleSet.FontSizeAdj;
            this.forceResetData = false;
        }
    }

    private void Awake()
    {
        if (this.isInitialized)
        {
            return;
        }
        this.selfText = base.GetComponent<Text>();
        this.selfTransform = base.GetComponent<RectTransform>();
        this.ResetTextFontData();
        // In the editor Awake stops here without setting isInitialized, so no defaults are
        // captured and no language subscription is made.
        if (!Application.isPlaying)
        {
            return;
        }
        this.defaultSet.Font = this.selfText.font;
        this.defaultSet.FontStyle = this.selfText.fontStyle;
        this.defaultSet.FontSize = this.selfText.fontSize;
        this.defaultSet.FontSizeAdj = 0;
        this.defaultSet.ResizeTextMaxSize = this.selfText.resizeTextMaxSize;
        this.defaultSet.BottomSpace = this.selfTransform.offsetMin.y;
        App app = App.Instance;
        for (int i = 0; i < this.ParticularFontSet.Length; i++)
        {
            // Dictionary.Add throws if two entries share a language.
            this.fontStyleSetDic.Add(this.ParticularFontSet[i].Language, this.ParticularFontSet[i].StyleSet);
        }
        this.stringID = this.StringID;
        this.setWordAndStyleSet(app, PhoneInfo.Language);
        // The unsubscribe action returned here is kept in canceler and called from OnDestroy.
        this.canceler = app.OnChangeLang.Subscribe((eLang lang) =>
        {
            this.setWordAndStyleSet(app, lang);
            // NoValueType is not formatted again; the text keeps whatever setWordAndStyleSet
            // wrote.
            if (this.strValueType == ValueType.Digit)
            {
                if (!this.ShortValue)
                {
                    this.selfText.text = string.Format(this.originText, this.cachedDigitValueOne);
                }
                else
                {
                    string text = App.Instance.Lang.Unit(this.cachedDigitValueOne);
                    this.selfText.text = string.Format(this.originText, text);
                }
            }
            else if (this.strValueType == ValueType.Skill)
            {
                this.selfText.text = string.Format(this.originText, this.cachedDigitValueOne, this.cachedDigitValueTwo);
            }
            else if (this.strValueType == ValueType.String)
            {
                this.selfText.text = string.Format(this.originText, this.cachedStrValue);
            }
        });
        this.isInitialized = true;
    }

    private void setWordAndStyleSet(App app, eLang lang)
    {
        if (this.stringID != -1)
        {
            this.originText = app.Lang.Word(this.stringID);
            this.selfText.text = this.originText;
        }
        // IDs in the forced list keep their current font settings in every language.
        if (forceDefaultStyleList.Contains(this.stringID))
        {
            return;
        }
        if (this.fontStyleSetDic.ContainsKey(lang))
        {
            CharStyleSet set = this.fontStyleSetDic[lang];
            this.ApplyFontStyleSet(set);
        }
        else
        {
            Dictionary<eLang, CharStyleSet> fontStyleSetDic = this.UIElements.FontStyleSetDic;
            if (fontStyleSetDic.ContainsKey(lang))
            {
                CharStyleSet set2 = fontStyleSetDic[lang];
                this.ApplyFontStyleSet(set2);
            }
            else
            {
                // When no set exists for this language anywhere, the captured defaults are
                // restored, including the bottom offset.
                this.selfText.font = this.defaultSet.Font;
                this.selfText.fontStyle = this.defaultSet.FontStyle;
                this.selfText.fontSize = this.defaultSet.FontSize;
                this.selfText.resizeTextMaxSize = this.defaultSet.ResizeTextMaxSize;
                Vector2 offsetMin = this.selfTransform.offsetMin;
                offsetMin.y = this.defaultSet.BottomSpace;
                this.selfTransform.offsetMin = offsetMin;
            }
        }
    }

    private void ApplyFontStyleSet(CharStyleSet _set)
    {
        // A null font keeps the current one.
        if (_set.Font != null)
        {
            this.selfText.font = _set.Font;
        }
        this.selfText.fontStyle = _set.FontStyle;
        if (_set.FontSize > 0)
        {
            this.selfText.fontSize = _set.FontSize;
        }
        else
        {
            this.selfText.fontSize = this.defaultSet.FontSize;
        }
        if (_set.ResizeTextMaxSize > 0)
        {
            this.selfText.resizeTextMaxSize = _set.ResizeTextMaxSize;
        }
        else
        {
            this.selfText.resizeTextMaxSize = this.defaultSet.ResizeTextMaxSize;
        }
        // The adjustment is added after the base sizes are chosen; for example, FontSize 0 with a
        // captured default of 30 and FontSizeAdj -2 gives 28.
        if (_set.FontSizeAdj != 0)
        {
            this.selfText.resizeTextMaxSize += _set.FontSizeAdj;
            this.selfText.fontSize += _set.FontSizeAdj;
        }
        // Zero or a negative value leaves the current bottom offset in place rather than restoring
        // the default.
        if (_set.BottomSpace > 0f)
        {
            Vector2 offsetMin = this.selfTransform.offsetMin;
            offsetMin.y = _set.BottomSpace;
            this.selfTransform.offsetMin = offsetMin;
        }
    }

    private void OnDestroy()
    {
        this.canceler();
    }

    /// <summary>
    /// String IDs whose text keeps its existing font style in every language.
    /// </summary>
    private static List<int> forceDefaultStyleList = new List<int>
        {
            // -----------------------------------------------------
            // Force Default Style in All Langauge
            // -----------------------------------------------------
            99999993,       // 결과값 킵 수치
            99999994,       // 통계값 잡은몬스터 수 확률
			99999995,       // 이벤트 배틀 출발신호들을때
			99999996,       // 이벤트 배틀 출발신호 FINAL일때
            99999997,        // 이벤트 배틀 출발신호 끝났을때
        };
}

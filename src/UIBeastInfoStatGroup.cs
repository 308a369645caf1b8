/*
 * Base for one row of a beast's stat panel, with five texts for basis, equipment, research,
 * invention and total. A subclass's FindStats fills the val fields, and ShowStats copies them into
 * the Digit targets and eases each shown number toward its target. ClearStat resets the counters
 * to zero, so the next showing counts up from there. Awake must have linked the texts into Digit
 * first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIBeastInfoStatGroup : MonoBehaviour
{
    public Text Basis;
    public Text Equip;
    public Text Research;
    public Text Invent;
    public Text Sum;

    protected struct DigitInfo
    {
        public Text Text;       // 카운팅할 텍스트
        public string TxtForm;  // 텍스트 포맷
        public bool IsUnit;     // TxtForm 대신 단위를 붙이기 위한거.. formatting도 필요함
        public float Target;    // 변화 목표
        public float Current;   // 현재 값
    }

    protected float valBasis;
    protected float valEquip;
    protected float valResearch;
    protected float valInvent;
    protected float valSum;

    /// <summary>
    /// DigitInfo is a struct, so writes through Digit[i] change the array element itself; indexes 0
    /// to 4 follow Awake's text order.
    /// </summary>
    protected DigitInfo[] Digit = new DigitInfo[5];

    protected static GameData DB { get { return GameHost.GameDB; } }

    public virtual void ClearStat()
    {        
        for (int i = 0; i < Digit.Length; ++i)
        {
            Digit[i].Current = 0.0f;            
        }

        Equip.text = "<color=#555555>-</color>";
        Research.text = "<color=#555555>-</color>";
        Invent.text = "<color=#555555>-</color>";        
    }

    public virtual void FindStats(int beastID)
    {
        // −1 marks a value the row does not use; SetText never writes a digit whose target is
        // negative.
        valBasis = -1.0f;
        valEquip = -1.0f;
        valResearch = -1.0f;
        valInvent = -1.0f;
        valSum = -1.0f;    // 합계에 +-같은 부가정보는 텍스트에서 처리.
    }

    public void StopShowValueEvent()
    {
        StopAllCoroutines();
    }

    public virtual void ShowStats()
    {
        StartCoroutine(ShowValueEvent());
    }

    protected virtual void SetText(int i)
    {
        if (Digit[i].Target < 0.0f)
            return;

        if (Digit[i].IsUnit)
        {
            string str = App.Instance.Lang.Unit(Digit[i].Current);
            Digit[i].Text.text = str;
        }
        else
        {
            Digit[i].Text.text = string.Format(Digit[i].TxtForm, Digit[i].Current);
        }
    }

    IEnumerator ShowValueEvent()
    {
        // 수치 기입.
        // 1.5초 걸림..
        Digit[0].Target = valBasis;
        Digit[1].Target = valEquip;
        Digit[2].Target = valResearch;
        Digit[3].Target = valInvent;
        Digit[4].Target = valSum;

        float speed = 7.0f;
        float elap = 0.0f;
        while (elap < 1.0f)
        {
            for (int i = 0; i < Digit.Length; ++i)
            {
                // Each frame closes dt × speed of the remaining gap. At 60 frames per second the
                // first step covers about 12%, and speed grows by 8 per second.
                Digit[i].Current = Mathf.Lerp(Digit[i].Current, Digit[i].Target, Time.unscaledDeltaTime * speed);

                SetText(i);
            }

            speed += Time.unscaledDeltaTime * 8.0f;
            elap += Time.unscaledDeltaTime;

            yield return null;
        }

        // After one unscaled second, each value snaps to its exact target.
        for (int i = 0; i < Digit.Length; ++i)
        {
            Digit[i].Current = Digit[i].Target;
            SetText(i);
        }        
    }

    void Awake()
    {
        for (int i = 0; i < Digit.Length; ++i)
        {
            Digit[i] = new DigitInfo();
        }

        Digit[0].Text = Basis;
        Digit[1].Text = Equip;
        Digit[2].Text = Research;
        Digit[3].Text = Invent;
        Digit[4].Text = Sum;
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
}

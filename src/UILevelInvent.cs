/*
 * Drives the invention panel, where candy buys a random pick that grants or levels an invention.
 * Initialize makes one item per eInvent from a template and, unless every invention is finished,
 * wires the pick button to UserProperty.RequestInventPickUp. Each successful pick shows a splash
 * message, plays the picked effect and sound, scrolls the list to the top, and broadcasts through
 * OnClickInventBroadcaster. ReloadInfo recomputes each item's pick chance, the list order, button
 * state and progress. SelectRandomInventItem makes a weighted draw over the inventions not
 * excluded.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class UILevelInvent
{
    /// <summary>
    /// A static mic, so subscribers to the broadcaster hear picks from any instance.
    /// </summary>
    private static Broadcaster.MIC onClickInventMic = new Broadcaster.MIC();

    public static Broadcaster OnClickInventBroadcaster => onClickInventMic.Broadcaster;

    public Dictionary<eInvent, UILevelInventItem> ItemDic;
    /// <summary>
    /// Fixed sibling order for the listed inventions; types not listed go to the end.
    /// </summary>
    private List<eInvent> priorityList;

    public UILevelInvent()
    {
        ItemDic = new Dictionary<eInvent, UILevelInventItem>();

        priorityList = new List<eInvent>();
        priorityList.Add(eInvent.AddUpgradeChance);
        priorityList.Add(eInvent.AddAtk);
        priorityList.Add(eInvent.WreckHitMeatChance);
        priorityList.Add(eInvent.WreckHitGoldChance);
        priorityList.Add(eInvent.WreckBreakCandyChance);
        priorityList.Add(eInvent.WreckBreakMeatChance);
        priorityList.Add(eInvent.WreckBreakGoldChance);
    }

    public UILevelInventBind Bind { get { return GameHost.Bind.Lobby.LevelInventBind; } }
    
    public void Initialize()
    {
        Bind.InventCost.text = GameHost.GameDB.InventPickCost.ToString();

        var obj = Bind.LevelInventItem;
        foreach (eInvent type in System.Enum.GetValues(typeof(eInvent)))
        {
            var broItem = GameObjectCreator.MakeBro(obj.gameObject);
            var comp = broItem.GetComponent<UILevelInventItem>();
            comp.PickedFXObj.SetActive(false);
            ItemDic.Add(type, comp);
        }

        foreach (var pair in ItemDic)
        {
            pair.Value.SetItemType(pair.Key);
            pair.Value.InitializeStrings();
        }

        obj.gameObject.SetActive(false);
        
        if (!GameHost.GameDB.IsAllInventFinished())
        {
            var lang = App.Instance.Lang;            
            Bind.InventButton.enabled = true;

            // First().Repeat() takes one click, completes, and resubscribes, so every later click
            // still runs the handler.
            Bind.InventButton.OnClickAsObservable().First().Repeat().Subscribe(_ =>
            {
                bool isSuccess;
                eInvent? invent;
                bool isNewCome;

                UserProperty.RequestInventPickUp(out isSuccess, out invent, out isNewCome);

                if (!isSuccess)
                    return;

                eInvent value = invent.Value;
                int key = (int)value;
                               
                // Two different message templates are used, one for a new invention and one for a
                // level-up; both are formatted with the invention's own name string.
                int msg = 0;
                if (isNewCome)
                {
                    msg = 50500010;
                }
                else
                {
                    msg = 50500011;
                }

                string tostMsg = string.Format(lang.Word(msg), lang.Word(key));
                App.Instance.UI.ShowSplash(tostMsg);

                ItemDic[value].ShowPickItemFX();

                Bind.ScrollContentRect.anchoredPosition = new Vector2(0, 0);

                onClickInventMic.Say();

                if (isNewCome)
                {
                    App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_NewInvent");
                }
                else
                {
                    App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_InventLevelUp");
                }
            });            
        }
        else
        {
            // 전부 완료했다면,
            Bind.InventAllCompleteMask.SetActive(true);
            Bind.InventButton.enabled = false;
        }

        //전체발명 완성도.
        Bind.InventPercentText.ChangeStringID(1);

        ReloadInfo();
    }

    public void ReloadInfo()
    {
        // 전체 소지중인 발명품 중 팩터 확률합
        List<eInvent> myInventList = UserProperty.GetInventExceptPickList();
        // Sum of the pick weights of the inventions still in the pool, the divisor for each item's
        // chance.
        float inventPickPercentPoint = GameHost.GameDB.GetChanceSumInventItem(myInventList);

        foreach (var pair in ItemDic)
        {
            pair.Value.ReloadInfo();
            if (inventPickPercentPoint > 0)
            {
                // 각 아이템 팩터, 팩터 합 나누기 100 = 확률
                float prob = (GameHost.GameDB.InventPickBasePercentDic[pair.Key] / inventPickPercentPoint) * 100f;
                pair.Value.Cost.text = string.Format(App.Instance.Lang.Word(1), prob);
            }
            else
            {
                // 표시불가
                pair.Value.Cost.text = string.Format(App.Instance.Lang.Word(1), "-");
            }
        }

        // Priority items are put at their index in the list and the rest go last; this runs in
        // dictionary order, so later moves can shift earlier ones.
        foreach (var pair in ItemDic)
        {
            if (!priorityList.Contains(pair.Key))
            {
                pair.Value.transform.SetAsLastSibling();
            }
            else
            {
                int idx = priorityList.IndexOf(pair.Key);
                pair.Value.transform.SetSiblingIndex(idx);
            }
        }

        // 획득한 순서대로 리스트에 넣어주기.
        // 나중에 얻을수록 상단부에 배치.
        List<eInvent> org = UserProperty.GetInventListTimeOrder();
        // Each entry in turn becomes the first sibling, so the list's final entry ends at the very
        // top.
        org.ForEach(i =>
        {
            ItemDic[i].transform.SetAsFirstSibling();
        });

        // 캔디확인
        int currCost = GameHost.GameDB.InventPickCost;
        // 전체 다 해금
        if (GameHost.GameDB.IsAllInventFinished())
        {
            Bind.InventAllCompleteMask.SetActive(true);
            Bind.InventButton.image.color = GameHost.Bind.BaseDisableColor;
            Bind.InventButton.enabled = false;            
        }        
        else if (UserProperty.Candy.Value >= currCost)
        {
            Bind.InventButton.enabled = true;
            Bind.InventButton.image.color = GameHost.Bind.BaseEnableColorCandy;
        }        
        else
        {
            Bind.InventButton.enabled = false;
            Bind.InventButton.image.color = GameHost.Bind.BaseDisableColor;
        }

        Bind.InventCostGauge.value = UserProperty.Candy.GetRatio(currCost);

        // 전체발명 게이지 및 % 텍스트.
        float prog = GameHost.GameDB.GetInventProgress();
        Bind.InventProgress.value = prog;
        Bind.InventPercentText.Value = prog * 100f;
        // The no-invention mask shows only while progress is exactly zero.
        if(prog > 0)
            Bind.NoInventMask.SetActive(false);
        else
            Bind.NoInventMask.SetActive(true);
    }

    /// <summary>
    /// Weighted draw: each weight not excluded is added to a running total, and the first total to
    /// reach the random value wins. With weights 10, 30 and 60, a value of 35 skips the first (10)
    /// and picks the second (40). Returns null if every type is excluded.
    /// </summary>
    public eInvent? SelectRandomInventItem(List<eInvent> excepts)
    {
        // 시드에 사용할 랜덤값 넣어주기
        System.DateTime utcTodayMidnight = System.DateTime.UtcNow;
        // Seeds Unity's global random state from the current UTC time ticks cast to int, which
        // also affects other users of Random.
        Random.InitState((int)utcTodayMidnight.Ticks);
        
        // 제외된 발명들의 뽑힐 확률 (퍼센트값)
        float invChanceSum = GameHost.GameDB.GetChanceSumInventItem(excepts);

        // Random.value is in 0..1, so the target lies between zero and the weight sum of the
        // excluded set.
        float randomValue = Random.value * invChanceSum;

        // 넘는다? 위에서 나온 랜뽑값.
        int limitOfChance = 0;
        var items = GameHost.GameDB.InventPickBasePercentDic;

        foreach (var invType in items.Keys)
        {
            if (excepts.Contains(invType))
                continue;

            // 현재 아이템값
            limitOfChance += items[invType];

            // 랜뽑값보다 낮다면 확률은 옆으로 넘어간다.
            if (randomValue <= limitOfChance)
            {
                return invType;
            }
        }

        return null;
    }
}

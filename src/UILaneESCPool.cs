/*
 * Pools escape-queue icons cloned from a scene sample. Initialize builds the pool with a factory
 * that copies the sample under the same parent, resets its scale and position, and leaves it
 * inactive, then hides the sample itself. Pop fills in the beast's icon sprite and shows the
 * element as the last child. Push hides the element and hands it back.
 */
using UnityEngine;

public class UILaneESCPool : MonoBehaviour
{
    public UILaneESCElement Sample;
    
    private ObjectPool<UILaneESCElement> pool;
    private BeastElements db;

    public void Initialize()
    {        
        db = App.Instance.BeastElements;
        pool = new ObjectPool<UILaneESCElement>(8, 1, () =>
        {
            GameObject obj = Instantiate(Sample.gameObject);
            obj.transform.SetParent(Sample.transform.parent);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            var comp = obj.GetComponent<UILaneESCElement>();
            obj.SetActive(false);
            return comp;
        });
        
        Sample.gameObject.SetActive(false);
    }
    
    public UILaneESCElement Pop(int beastID)
    {
        var comp = pool.Pop();
        comp.Icon.sprite = db.GetLobbyBeastIconSprite(beastID);
        
        comp.gameObject.SetActive(true);
        // Last sibling puts the newest queued beast at the end of the row.
        comp.transform.SetAsLastSibling();

        return comp;
    }

    public void Push(UILaneESCElement target)
    {
        target.gameObject.SetActive(false);

        pool.Push(target);
    }
}

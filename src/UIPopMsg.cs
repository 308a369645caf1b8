/*
 * Hands out pooled pop-up message elements cloned from App.Instance.UIElements.PopMsgElement and
 * counts how many are live. Initialize must run before ShowPopMsg, which takes an element, sets
 * its text and shows it. PushPopMsg hides an element and returns it to the pool, so ActiveCount
 * stays right only if each shown element is pushed back exactly once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPopMsg : MonoBehaviour
{
    #region Pool
    ObjectPool<UIPopupMsgElement> msgPool;
    short activeCount;
    #endregion

    public bool isBusy
    {
        get
        {
            // Turns true only once the 31st message is live.
            if (activeCount > 30)
                return true;
            else
                return false;
        }
    }

    public short ActiveCount { get { return activeCount; } }
    
    public void Initialize()
    {
        gameObject.SetActive(true);

        UIPopupMsgElement sample = App.Instance.UIElements.PopMsgElement;

        msgPool = new ObjectPool<UIPopupMsgElement>(30, 2, () =>
        {
            GameObject popmsg = Instantiate(sample.gameObject);
            popmsg.transform.SetParent(transform);

            popmsg.transform.localScale = Vector3.one;
            popmsg.transform.localPosition = Vector3.zero;
            var element = popmsg.GetComponent<UIPopupMsgElement>();

            popmsg.SetActive(false);

            return element;
        });
        activeCount = 0;
    }
    

    public UIPopupMsgElement ShowPopMsg(string spText)
    {
        UIPopupMsgElement popmsg = msgPool.Pop();
        popmsg.Text = spText;

        popmsg.gameObject.SetActive(true);

        activeCount++;
        // Past 20 live messages, new ones are shown without a shadow, e.g. the 21st.
        if (activeCount > 20)
        {
            popmsg.ActiveShadow = false;
        }
        else
        {
            popmsg.ActiveShadow = true;
        }
        return popmsg;
    }

    public void PushPopMsg(UIPopupMsgElement target)
    {
        target.gameObject.SetActive(false);
        msgPool.Push(target);
        activeCount--;
    }
}

/*
 * Shows one blocking text message. Each call sets its text, best-fit maximum font size and local Y
 * position, and StopMsg hides the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBlockMessage : MonoBehaviour
{

    public Text Message;

    public void ShowMsg(string msg, int size = 8, float height = 0f)
    {
        this.Message.text = msg;
        this.Message.resizeTextMaxSize = size;

        var position = this.Message.transform.localPosition;
        position.y = height;
        this.Message.transform.localPosition = position;


        if(!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
    }

    public void StopMsg()
    {
        this.gameObject.SetActive(false);
    }

}

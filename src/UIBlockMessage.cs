/*
 * Shows one text message on a panel, setting its text, its maximum best-fit font size and its
 * local y position; StopMsg hides the panel again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBlockMessage : MonoBehaviour {
    public Text Message;

    public void ShowMsg(string msg, int size=8, float height=0) {
        Message.text = msg;
        Message.resizeTextMaxSize = size;
        Vector3 temp = Message.transform.localPosition;
        temp.y = height;
        Message.transform.localPosition = temp;
        if (!gameObject.activeSelf) {
            gameObject.SetActive(true);
        }
    }

    public void StopMsg() {
        gameObject.SetActive(false);
    }
}

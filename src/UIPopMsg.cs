/*
 * Keeps a pool of floating message elements cloned from App.Instance.UIElements.PopMsgElement
 * under this transform, and counts how many are shown. Initialize must run before ShowPopMsg. Each
 * shown element should come back through PushPopMsg so the count stays right.
 */
using UnityEngine;

public class UIPopMsg : MonoBehaviour
{
    ObjectPool<UIPopupMsgElement> msgPool;
    short activeCount;
    public bool isBusy {
        get {
            // Busy once more than 30 elements are shown at the same time.
            if (activeCount > 30) {
                return true;
            }
            return false;
        }
    }

    public short ActiveCount {
        get { return activeCount; }
    }

    public void Initialize() {
        gameObject.SetActive(true);
        UIPopupMsgElement sample = App.Instance.UIElements.PopMsgElement;
        msgPool = new ObjectPool<UIPopupMsgElement>(30, 2, () => {
            GameObject go = Instantiate(sample.gameObject);
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            UIPopupMsgElement newEle = go.GetComponent<UIPopupMsgElement>();
            go.SetActive(false);
            return newEle;
        });
        activeCount = 0;
    }

    public UIPopupMsgElement ShowPopMsg(string spText) {
        UIPopupMsgElement ele = msgPool.Pop();
        ele.Text = spText;
        ele.gameObject.SetActive(true);
        ++activeCount;
        // Once more than 20 messages are shown, new ones get no shadow text.
        if (activeCount > 20) {
            ele.ActiveShadow = false;
        }
        else {
            ele.ActiveShadow = true;
        }
        return ele;
    }

    public void PushPopMsg(UIPopupMsgElement target) {
        // Hidden before being returned, so a pooled element stays inactive until it is popped
        // again.
        target.gameObject.SetActive(false);
        msgPool.Push(target);
        --activeCount;
    }
}

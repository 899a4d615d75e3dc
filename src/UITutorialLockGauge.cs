/*
 * Runs a tutorial hold gauge. A press within 1.9 units of the object starts tracking, and holding
 * within BeastSpirit.LockDragThreshold of the press point fills both sliders with the seconds
 * held. Dragging too far or releasing plays the fail animations and stops tracking. OnEnable
 * resets the sliders to 0 and shows them each time.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITutorialLockGauge : MonoBehaviour
{
    public Animator SelfAnim;
    public Animator Fail;
    
    public Slider GaugeBar;
    public Slider Circle;

    float elapsedTime;
    bool touched;
    Vector3 lockCheckPos;

    private void OnEnable()
    {
        GaugeBar.gameObject.SetActive(true);
        GaugeBar.value = 0f;

        Circle.gameObject.SetActive(true);
        Circle.value = 0f;

        Fail.gameObject.SetActive(true);
        Fail.Play("OnEnable");
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            elapsedTime = 0f;
            // Converts the press to world space and flattens z to the object's z, so the distances
            // are planar.
            lockCheckPos = App.Instance.LobbyCamera.ScreenToWorldPoint(Input.mousePosition);
            lockCheckPos.z = transform.position.z;

            float distance = (lockCheckPos - transform.position).magnitude;
            // Example: a press 1.5 units from the object starts tracking, while one at 2.0 is
            // ignored.
            if (distance < 1.90f)
            {
                SelfAnim.Play("DragGauge_Touch");
                touched = true;
            }
        }
        if(Input.GetMouseButton(0))
        {
            if (!touched)
                return;

            var touchPos = App.Instance.LobbyCamera.ScreenToWorldPoint(Input.mousePosition);
            touchPos.z = lockCheckPos.z;

            var distance = (touchPos - lockCheckPos).magnitude;
            // Example: after 0.5 s held in place both sliders read 0.5, subject to each slider's
            // own range.
            if (distance < BeastSpirit.LockDragThreshold)
            {
                elapsedTime += Time.unscaledDeltaTime;
                GaugeBar.value = elapsedTime;
                Circle.value = elapsedTime;
            }
            else
            {
                // LockFail clears touched, so the early return above stops further checks on later
                // frames.
                LockFail();
            }
        }
        if (touched)
        {
            // Nothing in this class records a successful hold, so releasing after a touch always
            // counts as a failure.
            if (Input.GetMouseButtonUp(0))
            {
                LockFail();
            }
        }
    }

    void LockFail()
    {
        Fail.Play("FadeOut");
        SelfAnim.Play("DragGauge_FadeOut");
        touched = false;
    }
}

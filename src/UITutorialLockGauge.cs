/*
 * Runs the hold-to-lock gauge. A press within 1.9 units of this object starts it. While the
 * pointer stays within BeastSpirit.LockDragThreshold of the press point, unscaled time fills both
 * sliders. Dragging too far or releasing ends the attempt through LockFail, which plays the
 * fade-out animations and clears the touched flag. OnEnable resets both sliders to 0.
 */
using UnityEngine;
using Allanex.Common;
using Random = UnityEngine.Random;

public class UITutorialLockGauge : MonoBehaviour
{
    public Animator SelfAnim;
    public Animator Fail;
    public UnityEngine.UI.Slider GaugeBar;
    public UnityEngine.UI.Slider Circle;
    float elapsedTime = 0;
    bool touched;
    Vector3 lockCheckPos;

    void OnEnable()
    {
        this.GaugeBar.gameObject.SetActive(true);
        this.GaugeBar.value = 0;
        this.Circle.gameObject.SetActive(true);
        this.Circle.value = 0;
        this.Fail.gameObject.SetActive(true);
        this.Fail.Play("OnEnable");
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            this.elapsedTime = 0;
            // The press is converted to world space and flattened onto this object's z, so the
            // distance ignores depth.
            this.lockCheckPos = App.Instance.LobbyCamera.ScreenToWorldPoint(Input.mousePosition);
            this.lockCheckPos.z = this.transform.position.z;

            Vector3 diff = (this.lockCheckPos - this.transform.position);
            float distance = diff.magnitude;
            if (distance < 1.9f)
            {
                this.SelfAnim.Play("DragGauge_Touch");
                this.touched = true;
            }
        }

        if (Input.GetMouseButton(0))
        {
            // Holds that began outside the radius, or that continue after a failure, are ignored
            // until a new press lands inside it.
            if (this.touched == false) return;

            Vector3 pos = App.Instance.LobbyCamera.ScreenToWorldPoint(Input.mousePosition);
            pos.z = this.lockCheckPos.z;
            Vector3 diff = (pos - this.lockCheckPos);
            float distance = diff.magnitude;
            if (distance < BeastSpirit.LockDragThreshold)
            {
                // The press frame also reaches here, with a distance of 0. Holding still for half
                // a second leaves both sliders near 0.5, within each slider's range.
                this.elapsedTime += Time.unscaledDeltaTime;
                this.GaugeBar.value = this.elapsedTime;
                this.Circle.value = this.elapsedTime;
            }
            else
            {
                this.LockFail();
            }
        }
        if (this.touched)
        {
            if (Input.GetMouseButtonUp(0))
            {
                LockFail();
            }
        }
    }
    private void LockFail()
    {
        this.Fail.Play("FadeOut");
        this.SelfAnim.Play("DragGauge_FadeOut");
        this.touched = false;
    }
}

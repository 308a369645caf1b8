using System.Collections;
using UnityEngine;

/// <summary>
/// Zooms the orthographic battle camera out and back in response to behavior events. Zooming out
/// grows the size toward the original plus 3.5 and raises the camera by the same amount each frame,
/// so the bottom edge stays fixed; zooming in reverses both until the original size is reached.
/// Initialize must run before any event, since it caches the camera and the original size and y.
/// Each start call stops the running coroutine first and records the new state at once, so repeat
/// events for the same direction are ignored.
/// </summary>
public class BattleCameraZoomInOut : MonoBehaviour
{
    Camera cameraScript;

    eZoomState zoomState;

    float originCamSize;
    float limitZoomOutCamSize;

    // 카메라 초기 위치
    float originPosY;
    // 카메라 줌 인 아웃 시 움직이는 한계
    float limitPosY;

    // 카메라 줌 인, 아웃 속도
    float zoomSpeed = 2.5f;

    float limitZoomOutCamSizeFactor { get { return 3.5f; } }
    /// <summary>
    /// Per-frame step: at 60 fps about 0.042, so the full 3.5 zoom-out takes about 1.4 seconds; the
    /// last step can overshoot the limit slightly.
    /// </summary>
    float zoomVal { get { return Time.deltaTime * zoomSpeed; } }

    public void Initialize()
    {
        cameraScript = gameObject.GetComponent<Camera>();

        zoomState = eZoomState.ZoomIn;

        originCamSize = cameraScript.orthographicSize;
        originPosY = transform.position.y;

        limitZoomOutCamSize = originCamSize + limitZoomOutCamSizeFactor;

        // Equals originPosY plus 3.5, the height the camera reaches at full zoom-out.
        limitPosY = originPosY;
        limitPosY += limitZoomOutCamSize - originCamSize;
    }

    public void ListenToBehaviorState(ScorePeriod scorePeriod)
    {
        // Only zoom states pass; move states are handled by BattleCameraDirector.
        if (scorePeriod.State != eBehaviorState.ToZoom_Move &&
           scorePeriod.State != eBehaviorState.ToZoom_Attack &&
           scorePeriod.State != eBehaviorState.ToZoomOut_Boss &&
           scorePeriod.State != eBehaviorState.ToZoomOut_Skill_Lethal_Slash &&
           scorePeriod.State != eBehaviorState.ToZoomOut_Skill_Conqueror_Whim)
        {
            return;
        }

        // ToZoom_Move zooms in; every other accepted state zooms out.
        if(scorePeriod.State == eBehaviorState.ToZoom_Move)
        {
            if(zoomState == eZoomState.ZoomIn)
            {
                return;
            }

            StartZoomIn();
        }
        else if (scorePeriod.State == eBehaviorState.ToZoom_Attack ||
                 scorePeriod.State == eBehaviorState.ToZoomOut_Boss ||
                 scorePeriod.State == eBehaviorState.ToZoomOut_Skill_Lethal_Slash ||
                 scorePeriod.State == eBehaviorState.ToZoomOut_Skill_Conqueror_Whim)
        {
            if (zoomState == eZoomState.ZoomOut)
            {
                return;
            }

            StartZoomOut();
        }
    }

    public void ListenToStageChangeEvent()
    {
        // Snaps size and y back to the starting values without animating, and marks the camera as
        // zoomed in.
        StopAllCoroutines();

        Vector3 pos = transform.position;

        pos.y = originPosY;

        transform.position = pos;

        cameraScript.orthographicSize = originCamSize;

        zoomState = eZoomState.ZoomIn;
    }

    public void StartZoomOut()
    {
        // Stopping first keeps zoom-in and zoom-out from running together; reversing mid-zoom
        // starts from the current size.
        StopAllCoroutines();

        StartCoroutine(zoomOut());

        zoomState = eZoomState.ZoomOut;
    }

    public void StartZoomIn()
    {
        StopAllCoroutines();

        StartCoroutine(zoomIn());

        zoomState = eZoomState.ZoomIn;
    }

    IEnumerator zoomOut()
    {
        while(cameraScript.orthographicSize < limitZoomOutCamSize)
        {
            cameraScript.orthographicSize += zoomVal;

            Vector3 newPos = transform.position;

            newPos.y += zoomVal;

            transform.position = newPos;

            yield return null;
        }
    }

    IEnumerator zoomIn()
    {
        while (cameraScript.orthographicSize > originCamSize)
        {
            cameraScript.orthographicSize -= zoomVal;

            Vector3 newPos = transform.position;

            newPos.y -= zoomVal;

            transform.position = newPos;

            yield return null;
        }
    }

    enum eZoomState
    {
        ZoomIn, ZoomOut
    }
}

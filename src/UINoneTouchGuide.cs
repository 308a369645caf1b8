/*
 * Shows a warning graphic while the player drags the pointer outside a lobby region chosen by the
 * caller. RequestGuide stores that region as a world-space rectangle and activates the object.
 * Each frame, Update moves the object under the pointer and shows Guide only while the pointer is
 * outside the rectangle. Releasing the primary button deactivates the object, which also hides
 * Guide.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINoneTouchGuide : MonoBehaviour
{
    public enum Requestor
    {
        Beast,
        SpiritIcon,
        Creator,
        Equip,
    }

    public GameObject Guide;

    private Camera lobbyCamera;
    /// <summary>
    /// World-space bounds stored as x = left, y = right, z = bottom, w = top; the region is
    /// centered on x = 0, so side 3 gives -3 to 3.
    /// </summary>
    private Vector4 Limit;

    public void RequestGuide(Requestor requestor)
    {
        if(requestor == Requestor.Beast) // 번개보다 아래 ~ 레인 컬럼 출력 위치보다 위
        {
            float top = GameHost.GameScreen.LobbyOffsetTop;
            float bottom = 0f;
            float side = GameHost.GameScreen.LobbyOffsetRight;
            Limit = new Vector4(Limit.x = -side, Limit.y = side, Limit.z = bottom, Limit.w = top);
        }
        else if(requestor == Requestor.SpiritIcon)
        {
            float top = GameHost.GameScreen.LobbyOffsetTop;
            float bottom = 0f;
            float side = GameHost.GameScreen.LobbyOffsetRight;
            Limit = new Vector4(Limit.x = -side, Limit.y = side, Limit.z = bottom, Limit.w = top);
        }
        else if(requestor == Requestor.Creator) // 레인 컬럼 출력 위치 아래 ~ 바닥 전체
        {
            float top = GameHost.GameScreen.LobbyWorldOffsetFloorTop;
            float bottom = GameHost.GameScreen.LobbyWorldOffsetFloorBottom;
            float side = GameHost.GameScreen.LobbyOffsetRight;
            Limit = new Vector4(Limit.x = -side, Limit.y = side, Limit.z = bottom, Limit.w = top);
        }
        else if(requestor == Requestor.Equip) // 레인 컬럼 출력 위치 아래 ~ 바닥 전체
        {
            float top = GameHost.GameScreen.LobbyWorldOffsetFloorTop;
            float bottom = GameHost.GameScreen.LobbyWorldOffsetFloorBottom;
            float side = GameHost.GameScreen.LobbyOffsetRight;
            Limit = new Vector4(Limit.x = -side, Limit.y = side, Limit.z = bottom, Limit.w = top);
        }

        // Guide starts hidden, and CheckInputPos decides on the next frame whether to show it.
        Guide.SetActive(false);
        gameObject.SetActive(true);
    }

    private void Start()
    {
        lobbyCamera = App.Instance.LobbyCamera;
        // The object stays hidden until RequestGuide activates it; the camera is cached here,
        // before the first Update uses it.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update ()
    {
        CheckInputPos();

        if(Input.GetMouseButtonUp(0))
            gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        Guide.SetActive(false);
    }

    public void CheckInputPos()
    {
        Vector2 inputPos = Input.mousePosition;
        Vector3 worldPos = lobbyCamera.ScreenToWorldPoint(inputPos);
        // Fixed depth for the follower; the bounds test below uses only x and y.
        worldPos.z = 10f;
        transform.position = worldPos;

        // Points exactly on an edge count as inside, so a pointer at x equal to Limit.y keeps
        // Guide hidden.
        if
        (
            worldPos.x < Limit.x || worldPos.x > Limit.y ||
            worldPos.y < Limit.z || worldPos.y > Limit.w
        )
        {
            if(!Guide.activeSelf)
                Guide.SetActive(true);
        }
        else if(Guide.activeSelf)
            Guide.SetActive(false);
    }
}

/*
 * On 18:9 screens only, scales the orthographic size by 0.5625 / ScreenRatio and raises the camera
 * by the size gain so its bottom edge stays put, then rebuilds the battle space; e.g. a ratio of
 * 0.5 gives 1.125, so size 5 becomes 5.625 and the camera rises 0.625.
 */
using UnityEngine;

public class BattleCameraSizeInitializer : MonoBehaviour
{
    public void Initialize()
    {
        if(PhoneInfo.ScreenType != eScreenType.Wide18_9)
        {
            return;
        }

        Camera battleCam = gameObject.GetComponent<Camera>();

        float cameraRatio = PhoneInfo.ScreenRatio;

        // 5.62f ... 16 : 9 기본 비율
        // 18 : 9 비율
        float ratioAdjust = 0.5625f / cameraRatio;

        // 5.0625... 16 : 9 기본 사이즈
        float originSize = battleCam.orthographicSize;

        float adjustedOrthographicSize = originSize * ratioAdjust;

        float offsetSizeY = adjustedOrthographicSize - originSize;



        battleCam.orthographicSize = adjustedOrthographicSize;

        Vector3 pos = battleCam.transform.position;

        pos.y = pos.y + offsetSizeY;
        battleCam.transform.position = pos;

        GameHost.GameScreen.InitializeBattleSpace();
    }
}

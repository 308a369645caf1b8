/*
 * Moves one background layer horizontally with the battle camera to create parallax. Initialize
 * stores the camera, picks a parallax factor from DistanceType, and starts a coroutine that runs
 * every frame, except for BattleMap, which keeps factor 0. The coroutine starts only if the object
 * is active at that moment. OnStageStart runs Initialize only the first time. It then puts the
 * layer back at its local origin and records new camera and layer positions as the basis for later
 * offsets.
 */
using System.Collections;
using UnityEngine;

public class MapMultiScroll : MonoBehaviour
{
    public eMapDistanceType DistanceType;

    private Camera battleCam;
    private float battleCamBasisPos;
    private float geometryBasisPos;
    private Vector2 targetPos;
    private float parallax;
    private bool isInitialized = false;

    float battleCamPos
    {
        get
        {
            return battleCam.transform.position.x;
        }
    }

    float geometryPos
    {
        get
        {
            return transform.position.x;
        }
    }

    float scrollFactor
    {
        get
        {
            // How far the camera has moved since the basis was last recorded.
            return battleCamPos - battleCamBasisPos;
        }
    }

    float geometryScrolledPos
    {
        get
        {
            // The layer's x is its basis plus the camera's movement times parallax. For example,
            // if the camera moves 10 with parallax 0.6, the layer moves 6 and appears to drift 4
            // against the camera. A factor of 1 keeps the layer fixed on screen, and a negative
            // factor moves it the opposite way.
            return geometryBasisPos + scrollFactor * parallax;
        }
    }

    public void OnStageStart()
    {
        if(isInitialized == false)
        {
            Initialize();
            isInitialized = true;
        }
        // Resetting before the basis is recorded makes each stage start from the same layer
        // position.
        transform.localPosition = Vector2.zero;
        battleCamBasisPos = battleCamPos;
        geometryBasisPos = geometryPos;
        targetPos = transform.position;
    }

    public void Initialize()
    {
        battleCam = App.Instance.BattleCamera;
        battleCamBasisPos = battleCamPos;
        geometryBasisPos = geometryPos;
        targetPos = transform.position;

        switch (DistanceType)
        {
            case eMapDistanceType.Closest:
                parallax = -0.75f;
                break;
            case eMapDistanceType.BattleMap:
                break;
            case eMapDistanceType.BehindBattleMap:
                parallax = 0.6f;
                break;
            case eMapDistanceType.Far:
                parallax = 0.95f;
                break;
            case eMapDistanceType.Farthest:
                parallax = 1f;
                break;
        }

        if(DistanceType != eMapDistanceType.BattleMap) 
        {
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(Scroll());
            }
        }

    }

    IEnumerator Scroll()
    {
        while (true)
        {
            targetPos.x = geometryScrolledPos;
            transform.position = targetPos;

            yield return null;
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}

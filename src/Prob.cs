/*
 * Sets up a placed prop, puts it on its owner's lane, and when burst hides its normal visual and
 * shows a random debris sprite. Initialize must run first, because it fills laneHandler, the
 * debris renderer and the sprite pool that InitializeTransform and Burst read.
 */
using UnityEngine;

public class Prob : MonoBehaviour
{
    public GameObject PivotObj;

    public GameObject DebrisObj;
    private SpriteRenderer debrisRenderer;

    private Sprite[] debrisSprites;

    private BattleLaneHandler laneHandler;

    public bool IsDestroyed { get; private set; }

    public void Initialize()
    {
        laneHandler = GameHost.BattleLaneHandler;

        // The debris child is found through its DebrisMarker component, so the prefab needs one
        // somewhere under this object.
        DebrisMarker debrisMark = gameObject.GetComponentInChildren<DebrisMarker>();
        DebrisObj = debrisMark.gameObject;
        debrisRenderer = DebrisObj.GetComponent<SpriteRenderer>();

        debrisSprites = App.Instance.FXElements.ProbDebris;

        DebrisObj.SetActive(false);

        IsDestroyed = false;
    }

    public void InitializeTransform(SpawnUnit spawnUnit, SpawnArea spawnArea)
    {
        var firstPlacePosition = laneHandler[spawnUnit.OwnerLane];
        var placeY = firstPlacePosition.y;

        Vector3 position = transform.position;
        // For example, a spawn area Center of 3 and a spawn unit x of 1.5 give x = 4.5, while y
        // comes from the owner lane's first position.
        position.x = spawnArea.Center + spawnUnit.transform.position.x;
        position.y = placeY;
        position.z = 0f;

        transform.position = position;

        transform.localScale = Vector3.one * 10f;
    }

    public void Burst()
    {
        // Repeat calls stop here, so the sound and the debris swap happen once per prop.
        if (IsDestroyed == true) return;

        IsDestroyed = true;

        // Integer Random.Range excludes its upper bound, so the suffix is 1, 2 or 3.
        string typeName = "Battle_prop_exp0" + Random.Range(1, 4);
        GameHost.PlaySFX(eSFX_Priority.Normal, typeName);

        PivotObj.SetActive(false);

        int debrisIndex = Random.Range(0, debrisSprites.Length);
        debrisRenderer.sprite = debrisSprites[debrisIndex];
        debrisRenderer.sortingOrder = -6;
        DebrisObj.SetActive(true);
    }

    public void DestroyObject()
    {
        Destroy(gameObject);
    }
}

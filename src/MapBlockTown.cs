/*
 * Shows one town tile on the battle map, taking normal and destroyed sprites from MapDB lists
 * indexed by the town's type. Awake and SetRandomTile cache both sprites, so SetDestroySprite
 * shows whichever of those two ran last.
 */
using UnityEngine;

/// <summary>
/// # 전투씬 타운 개체 연출 클래스
/// </summary>
[ExecuteInEditMode]
public class MapBlockTown : MonoBehaviour {

    public SpriteRenderer SelfRenderer;

    public MapBlockElements MapDB;

    [SerializeField]
    public Type TownType;
    private int selfTypeID;

    private Sprite normalSprite;
    private Sprite destroySprite;

    private void Awake() {
        // Because of ExecuteInEditMode this also runs in the editor, but the renderer is changed
        // only in play mode.
        selfTypeID = (int)TownType;
        normalSprite = MapDB.TownNList[selfTypeID];
        destroySprite = MapDB.TownDList[selfTypeID];

        if (Application.isPlaying) {
            SelfRenderer.sprite = normalSprite;
            SelfRenderer.color = MapDB.BlockDefaultColor;
        }
    }

    /// <summary>
	/// 임의의 타운 정보 적용.. 없으면 다시 한번 뽑음
	/// </summary>
	public void SetRandomTile() {
        // Reseeds Unity's global generator, which every other UnityEngine.Random caller shares.
        UnityEngine.Random.InitState((int)System.DateTime.UtcNow.Ticks ^ GetInstanceID());
        selfTypeID = UnityEngine.Random.Range(0, MapDB.TownNList.Count);

        // Indexes above 7 are redrawn 70% of the time: with ten sprites a draw lands on 8 or 9
        // with 20% chance and is kept in only 30% of those cases.
        while (selfTypeID > 7 && UnityEngine.Random.value < 0.7f) {
            selfTypeID = UnityEngine.Random.Range(0, MapDB.TownNList.Count);
        }

        TownType = (Type)selfTypeID;
        normalSprite = MapDB.TownNList[selfTypeID];
        destroySprite = MapDB.TownDList[selfTypeID];
        SelfRenderer.sprite = normalSprite;
    }

    /// <summary>
    /// 빈 타일 상태
    /// </summary>
    public void SetEmptyTile(Sprite emptyTown) {
        SelfRenderer.sprite = emptyTown;
    }

    public void SetNormalTile() {
        // Rereads TownType but, unlike SetRandomTile, leaves the cached destroySprite as it was.
        selfTypeID = (int)TownType;
        SelfRenderer.sprite = MapDB.TownNList[selfTypeID];
    }

    /// <summary>
    /// 파괴된 타일 상태
    /// </summary>
    public void SetDestroySprite() {
        SelfRenderer.sprite = destroySprite;
    }

    /// <summary>
    /// revive 타일 적용
    /// </summary>
    public void SetNewTown() {
        SelfRenderer.sprite = MapDB.TownNList[selfTypeID];
    }

    public enum Type {
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J
    }
}

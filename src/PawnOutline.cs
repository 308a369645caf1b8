/*
 * Draws an outline behind a sprite pawn. For each SpriteRenderer under the Pivot child, it adds a
 * clone scaled by Width that uses its own copy of the outline material tinted with OutColor.
 * Initialize builds the clones and the source-to-clone table that Update walks every frame, so
 * Initialize has to run first. In edit mode it needs OutlineMat assigned, and in play mode it
 * takes the material from the app's effect set.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class PawnOutline : MonoBehaviour
{
    public float Width = 1.03f;
    const int layerOrder = 1;
    public Color OutColor;
    public Material OutlineMat;
    public Vector3 AdjustOutline = new Vector3(0, 0.06f, 0);
    
    Dictionary<Transform, Transform> links = new Dictionary<Transform, Transform>();
    Dictionary<Transform, SpriteRenderer> linksRenderer = new Dictionary<Transform, SpriteRenderer>();
    List<Transform> keys;
    Vector3 pushAmount;

    public void Initialize()
    {
        if (!Application.isPlaying)
        {
            if (OutlineMat == null)
                return;
        }
        else
        {
            OutlineMat = App.Instance.FXElements.PawnOutLineFX;
        }

        Transform pivotTm = transform.Find("Pivot");
        SpriteRenderer[] renderers = pivotTm.GetComponentsInChildren<SpriteRenderer>(true);
        foreach (SpriteRenderer ren in renderers)
        {
            // Originals rise by two, so a renderer at order 0 draws at 2, above its clone at order
            // 1.
            ren.sortingOrder += 2;
            GameObject objExt = Instantiate(ren.gameObject);
            objExt.transform.SetParent(ren.transform);
            objExt.transform.localPosition = Vector3.zero;
            objExt.transform.localScale = Vector3.one * Width;
            objExt.transform.localRotation = Quaternion.identity;
            objExt.SetActive(true);

            var sprRenderer = objExt.GetComponent<SpriteRenderer>();
            // Each clone gets its own material instance, so setting its colour leaves the shared
            // asset unchanged.
            sprRenderer.sharedMaterial = Instantiate(OutlineMat);
            sprRenderer.sharedMaterial.SetColor("_IlluminCol", OutColor);
            sprRenderer.sortingOrder = layerOrder;

            links.Add(ren.transform, objExt.transform);
            linksRenderer.Add(ren.transform, sprRenderer);
        }

        keys = new List<Transform>(links.Keys);
        // Clones sit at local zero on their source, so this shifts each one by AdjustOutline,
        // which is 0.06 up by default.
        for (int i = 0, cnt = keys.Count; i < cnt; i++)
        {
            links[keys[i]].transform.position = keys[i].transform.position + AdjustOutline;
        }
    }

    private void Update()
    {
        for (int i = 0, cnt = keys.Count; i < cnt; i++)
            links[keys[i]].transform.position = keys[i].transform.position + AdjustOutline;
    }
}

/*
 * Keeps a boundary mesh just outside a map sprite's left or right edge, offset by the city root's
 * x. Edited scenes update it every frame, while play mode places it once and then removes the
 * component.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class SideBoundaryInfo : MonoBehaviour
{
    public bool isLeftSide;

    public GameObject cityRootObj;

    public GameObject mapObj;

    public void RefreshPosition()
    {
        Vector3 localScale = this.mapObj.transform.localScale;
        Vector3 vector = base.transform.GetComponent<MeshRenderer>().bounds.extents;
        Vector3 vector2 = this.mapObj.GetComponent<SpriteRenderer>().sprite.bounds.max;
        // For example, a sprite max x of 5, map scale 2 and mesh extent 1 give 11; the left side
        // makes it -11, and a city root at x 3 gives -8.
        float num = vector2.x * localScale.x + vector.x;
        float y = vector2.y * localScale.y;
        float num2 = 1f * localScale.z;
        num = ((!this.isLeftSide) ? num : (-num));
        num += this.cityRootObj.transform.position.x;
        base.transform.position = new Vector3(num, y, num2);
    }

    private void Start()
    {
        if (Application.isPlaying)
        {
            this.RefreshPosition();
            UnityEngine.Object.Destroy(this);
        }
    }

    private void Update()
    {
        if (!Application.isPlaying)
        {
            this.RefreshPosition();
        }
    }
}

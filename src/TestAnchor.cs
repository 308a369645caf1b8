using UnityEngine;

public class TestAnchor : MonoBehaviour {
	// Use this for initialization
	void Start () {
		RectTransform uiCanvsType = gameObject.GetComponent<RectTransform> ();

		Vector2 anchorMin = uiCanvsType.anchorMin;
		// Anchors are normalized to the parent, so +2 shifts the minimum anchor two parent widths
		// right.
		anchorMin.x += 2f;
		uiCanvsType.anchorMin = anchorMin;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

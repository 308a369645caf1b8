using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This component also runs in edit mode, so any callbacks added here fire while scenes are being
/// edited.
/// </summary>
[ExecuteInEditMode]
public class MapBlockElements : MonoBehaviour {

	public bool SetRandomBlock = false;                  // 처음 설정 값
	public bool SetEmptyBlock = false;                  // 처음 설정 값
	public bool SetNormalBlock = false;
    public List<Sprite> TownNList;
	public Sprite EmptyTown;
	public List<Sprite> TownDList;
	public Color BlockDefaultColor = Color.white;             // 오브젝트의 기본 색상
}

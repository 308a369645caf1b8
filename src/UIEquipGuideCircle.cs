/*
 * Initialize moves Target onto the position of inventory slot 1 in the lobby's equip UI.
 */
using UnityEngine;

public class UIEquipGuideCircle : MonoBehaviour
{
    public Transform Target;

    public void Initialize()
    {
        Target.transform.position = GameHost.LobbyRuler.EquipMaster.InvenSlotDic[1].transform.position;
    }
}

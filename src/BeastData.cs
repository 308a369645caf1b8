/*
 * Holds one beast's saved state: its table ID, serial, lock flag, grid cell and stamina. Setting
 * stamina on a beast that sits in a battle slot also asks GameHost to reload battle stamina.
 */
using UnityEngine;

public class BeastData
{
    public ulong Serial;
    public int ID;
    public bool IsLock;

    public int GridX;
    public int GridY;

    private float stamina;

    public BeastData(int id, ulong serial, bool isLock = false, float stamina = 0)
    {
        ID = id;
        Serial = serial;
        IsLock = isLock;
        this.stamina = stamina;
    }

    public float Stamina 
    {
        get { return stamina; }
        set {
            stamina = value;

            if (IsBattleMember)
                GameHost.ReloadBattleBeastStamina();
        }
    }          // 피로도(체력)

    public bool IsBattleMember
    {
        get
        {
            // Membership is a value search over the slot map, so the cost grows with the number of
            // slots.
            if (UserProperty.BeastSlots.ContainsValue(this)) {
                return true;
            }
            return false;
        }
    }

    public eBeastRole Role
    {
        get { return GameHost.GameDB.BeastDic[ID].Role; }
    }

    public void SetGrid(int x, int y)
    {
        GridX = x;
        GridY = y;
    }
}

/*
 * Maps integer keys to per-level entries, each holding one factor.
 */
using System.Collections.Generic;

public class InventionDB
{
    public Dictionary<int, InventionLvDB> Value = new Dictionary<int, InventionLvDB>();
}

public class InventionLvDB
{
    public float    Factor;
}

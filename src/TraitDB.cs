/*
 * Holds a pick chance and a list of factors, one for each level.
 */
using System.Collections.Generic;

public class TraitDB
{
    public int          PickChance;
    public List<float>  LevelFactor = new List<float>();
}

/*
 * Asset that holds a list of Unity objects in LinkList.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceLinker : ScriptableObject
{
    public List<Object> LinkList;
}

/*
 * Creates a new GameObject holding a component T and returns that component, with an optional name
 * and parent.
 */
using UnityEngine;

public static class UnityExtensions
{
    public static T CreateSimple<T>() where T : Component
    {
        return CreateSimple<T>(typeof(T).Name);
    }
    public static T CreateSimple<T>(this Transform parent) where T : Component
    {
        var ret = CreateSimple<T>();
        // Setting transform.parent keeps the object's world position, which for a new object is
        // the origin.
        ret.transform.parent = parent;
        return ret;
    }

    public static T CreateSimple<T>(string name,Transform parent = null) where T : Component
    {
        var gameObj = new GameObject(name, typeof(T));
        if(null != parent)
        {
            gameObj.transform.parent = parent;
        }
        return gameObj.GetComponent<T>();
    }
}

/*
 * Clones GameObjects into the hierarchy: MakeBro copies a sample as a sibling under its parent
 * with its local position and scale, Instantiate clones a prefab under an optional parent at a
 * world position with the prefab's local scale, and InstantiateBeast does this for the battle
 * prefab that App.Instance.BeastElements gives for a beast ID.
 */
using UnityEngine;

public static class GameObjectCreator
{
    public static GameObject MakeBro(GameObject sample)
    {
        Transform origin = sample.transform;
        GameObject bro = Object.Instantiate(sample);

        // SetParent keeps the world pose by default, so the local values are set afterwards to put
        // the clone on the sample's own offset.
        bro.transform.SetParent(origin.parent);
        bro.transform.localPosition = origin.localPosition;
        bro.transform.localScale = origin.localScale;
        return bro;
    }

    public static GameObject MakeBro(GameObject sample, float scale)
    {
        GameObject bro = MakeBro(sample);
        bro.transform.localScale = Vector3.one * scale;
        return bro;
    }

    public static GameObject Instantiate(GameObject prefab, Vector3 pos, Transform parent = null)
    {
        GameObject go = Object.Instantiate(prefab);

        // A null parent leaves the object at the scene root; setting position after parenting
        // keeps pos in world space.
        go.transform.SetParent(parent);
        go.transform.localScale = prefab.transform.localScale;
        go.transform.position = pos;
        return go;
    }

    public static T Instantiate<T>(GameObject prefab, Vector3 pos, Transform parent = null) where T : Component
    {
        return Instantiate(prefab, pos, parent).GetComponent<T>();
    }

    public static GameObject InstantiateBeast(int beastID, Vector3 pos, Transform parent, string name = null)
    {
        GameObject prefab = App.Instance.BeastElements.GetBattlePrefab(beastID);
        GameObject beast = Instantiate(prefab, pos, parent);

        beast.name = name ?? prefab.name;
        return beast;
    }

    public static GameObject MakeEmptyGameObject(string name, Transform parent, Vector3 localPos)
    {
        GameObject go = new GameObject(name);

        go.transform.SetParent(parent);
        go.transform.localPosition = localPos;
        return go;
    }
}

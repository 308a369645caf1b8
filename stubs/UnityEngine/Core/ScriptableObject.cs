// Stand-in for UnityEngine.ScriptableObject: a data asset (Resources.Load fills it and applies its JSON file).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}

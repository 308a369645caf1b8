// Stand-in helper (not Unity API): applies the JSON files under Resources that stand in for scene and prefab data.
// Object spec (scene root, prefab, or a field of a Component/GameObject type):
//   { "name": "...", "active": true, "components": ["TypeName", ...], "children": [ {object}, ... ],
//     "<ComponentTypeName>": { fields }, "<childName>": {object} }
//   "components" adds components by class name (any loaded assembly), each filled with placeholders; "children" adds
//   new children; "<ComponentTypeName>" sets that component's fields; "<childName>" applies to an existing child;
//   "parent": "path:Some/Object" moves the object under another one of the same root.
// Field values: number, string, bool, enum by name, Vector2/3/Color as {"x":..}/{"r":..}, a [Serializable] class or
//   struct as {fields}, an array or list as [values] (for Component/GameObject elements each value is an {object} spec
//   making a new child "<field>[i]"), a UnityEngine.Object as an {object} spec (fills its placeholder), or as a string
//   "path:Some/Child" (an object under the same root) or "res:Some/Asset" (Resources.Load of that path).
// Scene X: Resources/Scenes/X.json is an object spec for the scene's root. Asset at path P: Resources/P.json, an object
//   spec for a prefab, the fields for a ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine.StandIn
{
    internal static class JsonSpec
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        private static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        internal static JsonDocument Read(string resourcePath)
        {
            string file = Path.Combine(Engine.ResourcesRoot, resourcePath + ".json");
            return File.Exists(file) ? JsonDocument.Parse(File.ReadAllText(file), Options) : null;
        }

        internal static void ApplyFile(GameObject go, string resourcePath)
        {
            using (JsonDocument doc = Read(resourcePath))
            {
                if (doc != null)
                {
                    ApplyObject(go, doc.RootElement);
                }
            }
        }

        internal static Type FindType(string name, Type baseType)
        {
            string key = baseType.FullName + ":" + name;
            Type found;
            if (!s_Types.TryGetValue(key, out found))
            {
                found = Search(name, baseType) ?? (LoadReferences() ? Search(name, baseType) : null);
                s_Types[key] = found;
            }
            return found;
        }

        // Loads the not yet loaded assemblies that loaded ones reference (the host's or a test's reference to the game).
        private static bool LoadReferences()
        {
            var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                {
                    if (loaded.Add(r.Name))
                    {
                        try
                        {
                            Assembly.Load(r);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return true;
        }

        private static Type Search(string name, Type baseType)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type t in types)
                {
                    if ((t.Name == name || t.FullName == name) && baseType.IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        internal static void ApplyObject(GameObject go, JsonElement spec)
        {
            JsonElement list;
            if (spec.TryGetProperty("components", out list))
            {
                foreach (JsonElement e in list.EnumerateArray())
                {
                    Type t = FindType(e.GetString(), typeof(Component));
                    if (t == null)
                    {
                        Debug.LogError("JSON: no component class " + e.GetString());
                    }
                    else if (go.GetComponent(t) == null || go.GetComponent(t).GetType() != t)
                    {
                        Placeholders.Fill(Replace(go, t));
                    }
                }
            }
            foreach (JsonProperty p in spec.EnumerateObject())
            {
                switch (p.Name)
                {
                    case "components":
                        break;
                    case "name":
                        go.name = p.Value.GetString();
                        break;
                    case "active":
                        go.SetActive(p.Value.GetBoolean());
                        break;
                    case "parent":
                        go.transform.SetParent((Transform)ConvertObject(p.Value, typeof(Transform), null, p.Name, go), false);
                        break;
                    case "children":
                        foreach (JsonElement child in p.Value.EnumerateArray())
                        {
                            JsonElement n;
                            string childName = child.TryGetProperty("name", out n) ? n.GetString() : "GameObject";
                            ApplyObject(Placeholders.NewChild(childName, go), child);
                        }
                        break;
                    default:
                        ApplyMember(go, p);
                        break;
                }
            }
        }

        // A game component of a subclass takes the place (and the field values) of the blank of its base class.
        private static Component Replace(GameObject go, Type t)
        {
            Component blank = go.m_Components.Find(c => c.GetType() != t && c.GetType().IsAssignableFrom(t) && !Placeholders.IsStandIn(c.GetType()));
            Component added = go.AddComponent(t);
            if (blank != null)
            {
                for (Type b = blank.GetType(); !Placeholders.IsStandIn(b); b = b.BaseType)
                {
                    foreach (FieldInfo f in b.GetFields(Members | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(added, f.GetValue(blank));
                    }
                }
                Engine.DestroyNow(blank);
            }
            return added;
        }

        private static void ApplyMember(GameObject go, JsonProperty p)
        {
            foreach (Component c in go.m_Components)
            {
                if (c.GetType().Name == p.Name || c.GetType().FullName == p.Name)
                {
                    ApplyFields(c, p.Value, go);
                    return;
                }
            }
            Transform child = go.transform.Find(p.Name);
            if (child != null)
            {
                ApplyObject(child.gameObject, p.Value);
                return;
            }
            Debug.LogError("JSON: " + go.name + " has no component or child " + p.Name);
        }

        internal static object ApplyFields(object target, JsonElement fields, GameObject host)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                FieldInfo f = FindField(target.GetType(), p.Name);
                if (f != null)
                {
                    f.SetValue(target, Convert(p.Value, f.FieldType, f.GetValue(target), p.Name, host));
                    continue;
                }
                PropertyInfo prop = target.GetType().GetProperty(p.Name, Members);
                if (prop != null && prop.CanWrite)
                {
                    prop.SetValue(target, Convert(p.Value, prop.PropertyType, prop.CanRead ? prop.GetValue(target) : null, p.Name, host));
                    continue;
                }
                Debug.LogError("JSON: " + target.GetType().Name + " has no field " + p.Name);
            }
            return target;
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    return f;
                }
            }
            return null;
        }

        private static object Convert(JsonElement v, Type type, object current, string fieldName, GameObject host)
        {
            if (v.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (type.IsEnum)
            {
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString(), true) : Enum.ToObject(type, v.GetInt64());
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return ConvertObject(v, type, current as Object, fieldName, host);
            }
            if (v.ValueKind == JsonValueKind.Array)
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = new List<object>();
                int i = 0;
                foreach (JsonElement e in v.EnumerateArray())
                {
                    items.Add(Convert(e, element, null, fieldName + "[" + i++ + "]", host));
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int k = 0; k < items.Count; ++k)
                    {
                        array.SetValue(items[k], k);
                    }
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items)
                {
                    list.Add(item);
                }
                return list;
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                object target = current;
                if (target == null)
                {
                    target = Activator.CreateInstance(type, true);
                    Placeholders.Fill(target, host, new List<Type> { type });
                }
                return ApplyFields(target, v, host);
            }
            if (type == typeof(string))
            {
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            }
            if (type == typeof(bool))
            {
                return v.GetBoolean();
            }
            object raw = v.ValueKind == JsonValueKind.String ? (object)v.GetString() : v.GetDouble();
            return System.Convert.ChangeType(raw, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static object ConvertObject(JsonElement v, Type type, Object current, string fieldName, GameObject host)
        {
            if (v.ValueKind == JsonValueKind.String)
            {
                string s = v.GetString();
                if (s.StartsWith("res:"))
                {
                    return Resources.LoadAsset(s.Substring(4), type);
                }
                if (s.StartsWith("path:") && host != null)
                {
                    Transform root = host.transform;
                    while (root.m_Parent != null)
                    {
                        root = root.m_Parent;
                    }
                    Transform t = root.Find(s.Substring(5));
                    if (t == null)
                    {
                        Debug.LogError("JSON: no object at " + s);
                        return null;
                    }
                    return type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(type);
                }
                Debug.LogError("JSON: cannot read " + s + " as " + type.Name);
                return null;
            }
            bool isSceneObject = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (!isSceneObject)
            {
                Object asset = current ?? Placeholders.Blank(type, fieldName, host, new List<Type>());
                return asset == null ? null : ApplyFields(asset, v, host);
            }
            GameObject go;
            if (current == null)
            {
                go = Placeholders.NewChild(fieldName, host);
                if (type != typeof(GameObject))
                {
                    Placeholders.Fill(go.AddComponent(type));
                }
            }
            else
            {
                go = current is GameObject ? (GameObject)current : ((Component)current).gameObject;
            }
            ApplyObject(go, v);
            return type == typeof(GameObject) ? (object)go : go.GetComponent(type);
        }
    }
}

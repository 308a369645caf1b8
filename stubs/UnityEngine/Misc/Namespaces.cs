// Stand-in for the engine namespaces the game only imports: UnityEngine.Playables, UnityEngine.Assertions. A namespace is
// only seen from another assembly through a public type in it, so each holds one empty marker class.
namespace UnityEngine.Playables { public static class ImportedNamespace { } }
namespace UnityEngine.Assertions { public static class ImportedNamespace { } }

// Stand-in for outside libraries that the game imports but takes no type from. A namespace is only seen from another
// assembly through a public type in it, so each holds one empty marker class.
namespace DG.Tweening { public static class ImportedNamespace { } }
namespace Doozy.Engine.UI { public static class ImportedNamespace { } }
namespace Coffee.UIExtensions { public static class ImportedNamespace { } }
namespace UnityEngine.UI.Extensions { public static class ImportedNamespace { } }
namespace GooglePlayGames { public static class ImportedNamespace { } }
namespace SimpleAudioSystem { public static class ImportedNamespace { } }

// Namespaces that files import but that hold no types of their own.
namespace Allanex.Common { }
namespace Allanex.Constants { }
namespace App_DB { }
namespace BelnoLin { }
namespace BomberCsv { }
namespace BrameTix { }
namespace com.Belmerel.GameCore.Framework { }
namespace Common.ETC { }
namespace CommonClass { }
namespace EnumerateEvent { }
namespace GameDB { }
namespace IxriliaLibrary.Util { }
namespace SyncModel { }
namespace UltimateTowerDefense { }

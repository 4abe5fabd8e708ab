// Stand-in: namespaces that the game imports but uses nothing from (the maker's framework, plug-ins and
// engine sub-namespaces). Each only has to exist; an internal marker keeps it in the assembly's metadata.
namespace BI.States { internal static class Marker { } }
namespace BI.Iap { internal static class Marker { } }
namespace BI.Data.Save.PlayerSave { internal static class Marker { } }
namespace SimpleJSON { internal static class Marker { } }
namespace jalrara.architecture { internal static class Marker { } }
namespace DudManagement { internal static class Marker { } }
namespace GameStates { internal static class Marker { } }
namespace UnityEngine.SocialPlatforms { internal static class Marker { } }
namespace UnityEngine.SocialPlatforms.GameCenter { internal static class Marker { } }
namespace UnityEngine.Assertions { internal static class Marker { } }
namespace strange.extensions.command.api { internal static class Marker { } }
namespace strange.extensions.context.api { internal static class Marker { } }

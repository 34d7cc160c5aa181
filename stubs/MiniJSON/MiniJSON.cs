// Stand-in for MiniJSON (Unity plug-in): profile.cs only names the namespace.
namespace MiniJSON { internal static class Json { } }

// Stand-in for the Unity UI module: PandaUp only names the namespace.
namespace UnityEngine.UI {
}

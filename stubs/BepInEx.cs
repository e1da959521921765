// Stand-in for the mod loader.
namespace BepInEx
{
    public class BepInPlugin : System.Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) { }
    }
    public class BaseUnityPlugin : UnityEngine.MonoBehaviour { }
}

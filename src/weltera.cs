/*
 * Adds a buildable bin piece to the game. On load it reads an asset bundle embedded in the
 * assembly, names the bin prefab, puts a trigger component on its "sphere" child and applies the
 * Harmony patches. When the network scene starts, the bin is registered, given a stone and
 * surtling core cost, and added to the hammer's build table. Items touching the sphere are
 * destroyed by the client that owns them, and an explosion prefab is spawned where they were.
 */
using BepInEx;
using HarmonyLib;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace weltera
{
    [BepInPlugin(GUID, PluginName, PluginVersion)]
    public class weltera : BaseUnityPlugin
    {
        private const string GUID = "weltera";
        private const string PluginName = "weltera";
        private const string PluginVersion = "1.0.0";
        /// <summary>
        /// Static so the nested patch classes can read the loaded prefabs.
        /// </summary>
        private static AssetBundle asset;
        private static GameObject Bin;
        private static GameObject Explosion;
        private void Awake()
        {
            asset = GetAssetBundle("binremover");
            Bin = asset.LoadAsset<GameObject>("ItemBinPlatformMod");
            Bin.GetComponent<Piece>().m_name = "Magic Bin";
            Bin.GetComponent<Piece>().m_description = "A magical bin that destroys all items thrown in it";
            Explosion = asset.LoadAsset<GameObject>("Explosion_Small");
            // Find returns null if the bundle's prefab has no "sphere" child, and this line would
            // then throw.
            Bin.transform.Find("sphere").gameObject.AddComponent<BinComponent>();
            new Harmony(GUID).PatchAll();
        }
        private static AssetBundle GetAssetBundle(string filename)
        {
            var execAssembly = Assembly.GetExecutingAssembly();
            // Single throws unless exactly one embedded resource name ends with the filename, so
            // both zero and two matches fail.
            var resourceName = execAssembly.GetManifestResourceNames()
                .Single(str => str.EndsWith(filename));
            var stream = execAssembly.GetManifestResourceStream(resourceName);
            return AssetBundle.LoadFromStream(stream);
        }

        [HarmonyPatch(typeof(AudioMan), "Awake")]
        static class AudioMan_Awake_Patch
        {
            static void Postfix(AudioMan __instance)
            {
                // Routes the explosion's sound through the game's master mixer group.
                Explosion.GetComponentInChildren<AudioSource>().outputAudioMixerGroup = __instance.m_masterMixer.outputAudioMixerGroup;
            }
        }
        public class BinComponent : MonoBehaviour
        {
            private ZNetView _znv;
            private void Awake()
            {
                _znv = GetComponentInParent<ZNetView>();
            }
            private void OnTriggerEnter(Collider other)
            {
                // Ignores triggers while the bin's own network view is not valid.
                if (!_znv.IsValid())
                {
                    return;
                }
                ItemDrop item = other.GetComponentInParent<ItemDrop>() ? other.GetComponentInParent<ItemDrop>() : other.GetComponent<ItemDrop>();
                // Only the owner of the item's network view acts, so other clients seeing the same
                // trigger skip it.
                if (item && item.m_nview.IsValid() && item.m_nview.IsOwner())
                {
                    ZNetScene.instance.Destroy(item.gameObject);
                    Instantiate(Explosion, item.transform.position, Quaternion.identity);
                }
            }
        }
        [HarmonyPatch(typeof(ZNetScene), "Awake")]
        static class ZNetScene_Awake_Patch
        {
            static void Postfix(ZNetScene __instance)
            {
                __instance.m_prefabs.Add(Bin);
                // The bin goes into both the prefab list and the map keyed by the name's stable
                // hash.
                __instance.m_namedPrefabs.Add(Bin.name.GetStableHashCode(), Bin);
                PieceTable pieceTable = __instance.GetPrefab("Hammer").GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces;
                // The cost is set here because the resource items come from this scene's prefabs.
                Bin.GetComponent<Piece>().m_resources = new Piece.Requirement[]
                {
                    new Piece.Requirement()
                    {
                        m_resItem = __instance.GetPrefab("Stone").GetComponent<ItemDrop>(),
                        m_amount = 10,
                        m_recover = true
                    },
                    new Piece.Requirement()
                    {
                        m_resItem = __instance.GetPrefab("SurtlingCore").GetComponent<ItemDrop>(),
                        m_amount = 2,
                        m_recover = true
                    },
                };
                // Keeps the bin from appearing twice in the hammer's table.
                if (!pieceTable.m_pieces.Contains(Bin))
                {
                    pieceTable.m_pieces.Add(Bin);
                }
            }
        }
    }
}

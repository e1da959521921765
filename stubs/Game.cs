// Stand-in for the game's classes.
using UnityEngine;

public static class StringExtensionMethods
{
    public static int GetStableHashCode(this string text) => text.Aggregate(5381, (hash, c) => hash * 33 + c);
}
public class Piece : MonoBehaviour
{
    public string m_name;
    public string m_description;
    public Requirement[] m_resources;
    public class Requirement
    {
        public ItemDrop m_resItem;
        public int m_amount;
        public bool m_recover;
    }
}
public class PieceTable : MonoBehaviour { public List<GameObject> m_pieces = new(); }
public class ZNetView : MonoBehaviour
{
    public bool m_owner = true;
    public bool IsValid() => gameObject;
    public bool IsOwner() => m_owner;
}
public class ItemDrop : MonoBehaviour
{
    public ZNetView m_nview;
    public ItemData m_itemData = new();
    private void Awake() => m_nview = GetComponent<ZNetView>();
    public class ItemData
    {
        public SharedData m_shared = new();
        public class SharedData { public PieceTable m_buildPieces; }
    }
}
public class AudioMan : MonoBehaviour
{
    public AudioMixer m_masterMixer = new();
    private void Awake() { }
}
public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance;
    public List<GameObject> m_prefabs = new();
    public Dictionary<int, GameObject> m_namedPrefabs = new();
    private void Awake()
    {
        instance = this;
        m_prefabs.ForEach(prefab => m_namedPrefabs.Add(prefab.name.GetStableHashCode(), prefab));
    }
    /// <summary>
    /// An unknown name throws KeyNotFoundException in this stub, while the game's GetPrefab returns
    /// null.
    /// </summary>
    public GameObject GetPrefab(string name) => m_namedPrefabs[name.GetStableHashCode()];
    public void Destroy(GameObject obj) => UnityEngine.Object.Destroy(obj);
}

// The start: does the part of the mod loader, the game and its physics, no more.
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        new GameObject("BepInEx_Manager").AddComponent<weltera.weltera>();
        new GameObject("_AudioMan").AddComponent<AudioMan>();
        var netScene = new GameObject("_NetScene");
        // The scene object stays inactive while prefabs are added, so ZNetScene.Awake runs only at
        // SetActive(true) and builds its name lookup from the full prefab list.
        netScene.SetActive(false);
        var scene = netScene.AddComponent<ZNetScene>();
        var hammerTable = netScene.AddComponent<PieceTable>();
        foreach (var name in new[] { "Hammer", "Stone", "SurtlingCore" })
        {
            var prefab = new GameObject(name);
            prefab.AddComponent<ZNetView>();
            // Every item prefab points at the same hammerTable, the one PieceTable on the scene
            // object.
            prefab.AddComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces = hammerTable;
            scene.m_prefabs.Add(prefab);
        }
        netScene.SetActive(true);
        foreach (var name in args)
        {
            // GetPrefab throws for any name not registered above; the clone sits at x 4, where the
            // test expects the explosion.
            var item = GameObject.Instantiate(scene.GetPrefab(name), new Vector3 { x = 4 }, Quaternion.identity);
            GameObject.Find("sphere").SendMessage("OnTriggerEnter", item.AddComponent<Collider>());
            Console.WriteLine($"{name} is {(item ? "still there" : "destroyed")}");
        }
    }
}

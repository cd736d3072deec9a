/*
 * Spawns walking eggs at the inspector spawn points: one per point at the start, then one at a
 * random point on each later call while the Running game mode is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunningHandler : MonoBehaviour
{
    public static RunningHandler Instance;

    public Transform[] EggSpawns;

    void Awake()
    {
        Instance = this;
    }

    public void SpawnStartingEggs()
    {
        for (int i = 0; i < EggSpawns.Length; i++)
        {
            ItemsHandler.Instance.SpawnItem(ItemsHandler.ItemTypes.WalkingEgg3D, EggSpawns[i].position);
        }
    }

    public void SpawnRunningEgg()
    {
        if (GameModeHandler.Instance.CurrentGameMode == GameModeHandler.GameModes.Running)
        {
            // EggSpawns must not be empty here.
            ItemsHandler.Instance.SpawnItem(ItemsHandler.ItemTypes.WalkingEgg3D, EggSpawns[Random.Range(0, EggSpawns.Length)].position);
        }
    }

}

/*
 * In Conveyor mode, spawns one egg per second at a randomly chosen spawn point; SetConveyor
 * switches the conveyor script on or off.
 */
using UnityEngine;

public class ConveyorHandler : MonoBehaviour
{
    public static ConveyorHandler Instance;

    public ConveyorScript CS;
    public Transform[] EggSpawns;

    private float SpawnEggTimer = 0;
    void Awake() { Instance = this; }

    void Update()
    {
        if (GameModeHandler.Instance.CurrentGameMode == GameModeHandler.GameModes.Conveyor)
        {
            SpawnEggTimer += Time.deltaTime;

            // The timer resets to 0 instead of subtracting 1, so time past the one-second mark is
            // dropped; the integer Random.Range picks index 0 to Length-1.
            if (SpawnEggTimer > 1)
            {
                SpawnEggTimer = 0;
                ItemsHandler.Instance.SpawnItem(ItemsHandler.ItemTypes.Egg, EggSpawns[Random.Range(0,EggSpawns.Length)].position);
            }
        }
    }
    public void SetConveyor(bool SET)
    {
        CS.enabled = SET;
    }
}

/*
 * Runs a timer loop of random events during play. A countdown picks an event type, the event runs
 * for its own random length, and then a fresh pair of times is drawn. Only Wind is started from
 * this loop; while it runs, Update pushes every item that has a rigid body each frame, and the
 * leaf spawners show the wind. The steal-egg and walking-egg starters set the same running flags
 * and are public for other callers. Nothing advances while the tutorial is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomEvents : MonoBehaviour
{
    public static RandomEvents Instance;

    public RandomEventTypes RandomEventType;

    [Tooltip("Time left until a random event starts, random between time-50%,time+50%")]
    public float RandomTimeUntilEvent = 10;
    [Tooltip("The time an random event lasts, random between time-50%,time+50%")]
    public float RandomEventTime = 10;
    /// <summary>
    /// EventReady marks an event type that has been picked but not yet started, and EventRunning
    /// marks one in progress. The countdown to the next event only runs while both are false.
    /// </summary>
    public bool EventRunning;
    public bool EventReady;
    public bool BonusLevelRunning;

    public float WindPower = 5;
    public float TimeLeftUntilRandomEvent = 10;
    public float EventTimeLeft = 10;

    public GameObject EggStealer;
    public BackgroundClouds[] Wind_Leafs;
    public BackgroundClouds WalkingEgg;

    public ParticleSystem ClawStuckPS;


    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        SetEventTime();
    }

    void SetEventTime()
    {
        // With the default of 10, the delay is drawn from 5 to 15 seconds; the event length is
        // drawn the same way from RandomEventTime.
        TimeLeftUntilRandomEvent = Random.Range(RandomTimeUntilEvent / 2, RandomTimeUntilEvent + RandomTimeUntilEvent / 2);
        EventTimeLeft = Random.Range(RandomEventTime / 2, RandomEventTime + RandomEventTime / 2);

        // Only Wind is switched off here before the type resets to None; for other types the
        // running flags are left as they are.
        if(RandomEventType==RandomEventTypes.Wind)
        {
            EventRunning = false;
            EnableLeafs(false);
        }

        RandomEventType = RandomEventTypes.None;
    }

    // Update is called once per frame
    void Update()
    {
        if (TutorialHandler.Instance.Tutorial) return;

        if (EventRunning)
        {
            EventTimeLeft -= Time.deltaTime;

            if (EventTimeLeft <= 0)
            {
                SetEventTime();
            }
        }
        else if (!EventReady && !EventRunning)
        {
            TimeLeftUntilRandomEvent -= Time.deltaTime;

            if (TimeLeftUntilRandomEvent <= 0)
            {
                SetEventTime();
                SetupEvent();
            }
        }

        // The force is scaled by deltaTime and takes its direction from WindPower's sign. With a
        // WindPower of 5 and a 0.02 s frame, each item gets a force of (-0.1, 0.05).
        if (RandomEventType == RandomEventTypes.Wind)
        {
            for (int i = 0; i < ItemsHandler.Instance.ItemsInMachine.Count; i++)
            {
                if (ItemsHandler.Instance.ItemsInMachine[i].ItemRigidBody != null)
                    ItemsHandler.Instance.ItemsInMachine[i].ItemRigidBody.AddForce(new Vector2(-1,0.5f) * WindPower * Time.deltaTime);
            }
        }
    

    }

    public void SetupEvent()
    {
        EventReady = true;

        //Get new event type
        int RandEvent = Random.Range(0, System.Enum.GetValues(typeof(RandomEventTypes)).Length);
        // Random.Range over the enum count draws 0, 1 or 2, so None, Wind and StealEgg each come
        // up a third of the time.
        RandomEventType = (RandomEventTypes)RandEvent;

        if(RandomEventType == RandomEventTypes.None)
        {
            EventReady = false; //simply not having an event
        }

        // A StealEgg pick is not started here and leaves EventReady true. The countdown in Update
        // then stays paused until something such as StartEvent_StealEgg sets EventRunning.
        if (RandomEventType == RandomEventTypes.Wind)
        {
            StartEvent_Wind();
        }



    }

    public void StartEvent_Wind()
    {
        // Values run from 0 to 9, so half the time the current sign is flipped. The flip persists,
        // so each wind's direction is relative to the one before.
        int Ran = Random.Range(0, 10);
        if (Ran < 5)
            WindPower = -WindPower;

        // Must follow the flip, because EnableLeafs picks the leaf direction from WindPower's
        // sign.
        EnableLeafs(true);
        EventReady = false;
        EventRunning = true;

        SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_Wind);
        SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_RandomEvent);
    }

    public void StartEvent_StealEgg()
    {
        Debug.Log("StartEvent_StealEgg");
        // The bird is placed in world space while the particles take a screen position, so its
        // position is converted first.
        Vector3 ScreenPoint = Camera.main.WorldToScreenPoint(EggStealer.transform.position);
        ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Feather, Random.Range(20, 25), new Vector2(ScreenPoint.x,ScreenPoint.y), null);

        EggStealer.SetActive(true);
        EventReady = false;
        EventRunning = true;

        ClawStuckPS.Play();
        SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_Bird);
    }

    public void StartEvent_WalkingEgg()
    {
        WalkingEgg.SetDirection(0);
        WalkingEgg.gameObject.SetActive(true);
        WalkingEgg.enabled = true;

        EventReady = false;
        EventRunning = true;

        SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_RandomEvent);
    }



    public void EnableLeafs(bool SET)
    {
        for (int i = 0; i < Wind_Leafs.Length; i++)
        {

            if (WindPower > 0)
            {
                Wind_Leafs[i].DirectionOveride = 2;//right
            }
            else
            {
                Wind_Leafs[i].DirectionOveride = 1;//left
            }

            // Integer division groups the spawners in threes: indices 0 to 2 get 0, and indices 3
            // to 5 get 1.
            if (SET)
                Wind_Leafs[i].SetDirection(i / 3);

            // The spawners stay enabled when SET is false; they only stop spawning new leaves.
            Wind_Leafs[i].CanSpawn = SET;
            Wind_Leafs[i].enabled = true;
        }
    }

    public enum RandomEventTypes
    {
        None,
        Wind,
        StealEgg
    }



}

/*
 * Runs the claw: stick input pushes the claw top with forces, and a grab opens the hinge-joint
 * fingers and lowers the bottom rigidbody until ClawItemTrigger catches an item. That catch closes
 * the fingers, and one second later the claw rises; near the start height it hands the item over
 * or, if a random event is ready, starts the steal-egg event. Two fields share ClawState:
 * CurrentClawState tracks the fingers (Open, Close, Idle) and CurrentClawMovementState tracks
 * vertical travel (MoveDown, MoveUp, Idle). Steering works only while both are Idle and nothing is
 * held. Awake caches spawn transforms so that ResetClaw can restore them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class ClawHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last ClawHandler to wake is the one that ClawItemTrigger and
    /// GameModeHandler reach.
    /// </summary>
    public static ClawHandler Instance;

    /// <summary>
    /// Each joint's motor opens the fingers with a negative target velocity and closes them with a
    /// positive one.
    /// </summary>
    public HingeJoint[] Claws;

    public enum ClawState
    {
        Idle,
        Open,
        Close,
        MoveUp,
        MoveDown
    }

    public Transform Joystick;
    public Transform ClawBottom;
    public Transform ClawBase;

    public float ClawGrabSpeed = 40f;
    public float ClawMoveSpeed = 1f;
    public float ClawVerticalSpeed = 1f;

    public Transform JoystickObject;
    public Transform[] JoystickObjects;

    [HideInInspector]
    public Transform Tr;
    /// <summary>
    /// Local poses captured in Awake; ResetClaw_IE writes them back.
    /// </summary>
    Vector3 ClawTopSpawn;
    Vector3 ClawBaseSpawn;
    Vector3 ClawBottomSpawn;
    Vector3 ClawBaseRotation;

    /// <summary>
    /// Snapshots of the inspector speeds taken in Awake; nothing in this class writes them again.
    /// </summary>
    [HideInInspector]
    public float OriginalClawMoveSpeed;
    [HideInInspector]
    public float OriginalClawVerticalSpeed;

    public int ScreenPosition;

    Rigidbody ClawBaseRb;
    Rigidbody ClawBottomRb;
    private Rigidbody Rb;

    public LineRenderer LR;
    public GameObject Txt_TapMe;

    public GameObject[] JoystickStates;

    float IdleRotation;
    bool IdleRotationRight = true;
    /// <summary>
    /// World height of ClawBottom at Start, the reference for both thresholds in the MoveUp branch.
    /// </summary>
    float ClawStartHeight;

    public Collider ClawTrigger;
    /// <summary>
    /// Set by ClawItemTrigger on contact; while it is non-null, Grab does nothing and steering is
    /// skipped.
    /// </summary>
    public Item ItemInClaw;

    bool JoystickDown = false;
    bool MoveLeft = false;
    bool MoveRight = false;
    bool MoveForward = false;
    bool MoveBackward = false;

    public ClawState CurrentClawState;
    public ClawState CurrentClawMovementState;

    void Awake()
    {
        Instance = this;
        Tr = transform;
        ClawTopSpawn = Tr.localPosition;
        ClawBaseSpawn = ClawBase.localPosition;
        ClawBottomSpawn = ClawBottom.localPosition;
        ClawBaseRotation = ClawBase.localEulerAngles;
        ClawBaseRb = ClawBase.GetComponent<Rigidbody>();
        ClawBottomRb = ClawBottom.GetComponent<Rigidbody>();
        Rb = GetComponent<Rigidbody>();

        OriginalClawMoveSpeed = ClawMoveSpeed;
        OriginalClawVerticalSpeed = ClawVerticalSpeed;
    }

    // Use this for initialization
    void Start()
    {
        ClawStartHeight = ClawBottom.position.y;
        CurrentClawState = ClawState.Idle;
        CurrentClawMovementState = ClawState.Idle;
        // Index 1 is the resting joystick sprite; JoystickIsUp returns to it too.
        SetJoystickSprites(1);
    }

    private void FixedUpdate()
    {
        // Each step the bottom lerps toward a point one step below itself and under the top's x
        // and z. With ClawVerticalSpeed 1 and a 0.02 s step, the target is 0.02 lower and t is
        // 0.02, so y drops about 0.0004 while x and z close 2% of their gap. Descent has no floor
        // check and ends only when the trigger changes the state.
        if (CurrentClawMovementState == ClawState.MoveDown)
        {
                SoundManager.Instance.Sound_MoveClaw.volume = 0.1f;
                ClawBottomRb.MovePosition(Vector3.Lerp(ClawBottomRb.position, new Vector3(Tr.position.x, ClawBottomRb.position.y + (-ClawVerticalSpeed * Time.deltaTime), Tr.position.z), (ClawVerticalSpeed * Time.deltaTime)));
        }
        if (CurrentClawMovementState == ClawState.MoveUp)
        {
            SoundManager.Instance.Sound_MoveClaw.volume = 0.1f;
            ClawBottomRb.MovePosition(Vector3.Lerp(ClawBottomRb.position, new Vector3(Tr.position.x, ClawBottomRb.position.y + (ClawVerticalSpeed * Time.deltaTime), Tr.position.z), (ClawVerticalSpeed * Time.deltaTime)));
            
            // Within 0.2 of the start height the rise stops, the move sound is muted and any held
            // item is collected.
            if (ClawBottom.position.y > ClawStartHeight - 0.2f)
            {
                CurrentClawMovementState = ClawState.Idle;
                SoundManager.Instance.Sound_MoveClaw.volume = 0;

                if (ItemInClaw != null)
                {
                    ItemInClaw.ItemCollected();
                }
            }

            // This wider band starts 2 units below the start height. When an item is held and a
            // random event is ready, the rise halts there and the steal-egg event begins.
            if (ClawBottom.position.y > ClawStartHeight - 2f)
            {
                if (ItemInClaw != null)
                {
                    if (RandomEvents.Instance.EventReady)
                    {
                        CurrentClawMovementState = ClawState.Idle;
                        SoundManager.Instance.Sound_MoveClaw.volume = 0f;
                        RandomEvents.Instance.StartEvent_StealEgg();
                    }
                }
            }
        }

        // Steering needs idle fingers, no vertical travel and an empty claw.
        if (CurrentClawMovementState == ClawState.Idle && CurrentClawState == ClawState.Idle)
        {
            if (ItemInClaw == null)
            {
                // Pulls the bottom horizontally back under the top while keeping its height, so it
                // trails the top as that is pushed around.
                ClawBottomRb.MovePosition(Vector3.Lerp(ClawBottomRb.position, new Vector3(Tr.position.x, ClawBottomRb.position.y, Tr.position.z), (ClawMoveSpeed * Time.deltaTime)));
                
                var X = CrossPlatformInputManager.GetAxis("Horizontal");
                var Z = CrossPlatformInputManager.GetAxis("Vertical");
                if (X != 0 || Z != 0)
                {
                    SoundManager.Instance.Sound_MoveClaw.volume = 0.1f;
                    // Only the top's rigidbody gets the force; the bottom follows through the lerp
                    // above.
                    Rb.AddForce(X * ClawMoveSpeed, 0, Z * ClawMoveSpeed);
                    TutorialHandler.Instance.NextTutorialStage(TutorialHandler.TutorialStates.Joystick);


                    for (int i = 0; i < JoystickObjects.Length; i++)
                    {
                        // Atan2(X, Z) measures the heading from +Z toward +X. For X = 1 and Z = 0
                        // it gives 90°, and the next line subtracts 90 to yaw 0 and tilts z to a
                        // fixed -25°.
                        JoystickObjects[i].eulerAngles = new Vector3(JoystickObjects[i].eulerAngles.x, (Mathf.Atan2(X, Z) * Mathf.Rad2Deg), JoystickObjects[i].eulerAngles.z);
                        JoystickObjects[i].eulerAngles = new Vector3(JoystickObjects[i].eulerAngles.x, JoystickObjects[i].eulerAngles.y - 90f, -25f);
                    }
                }
                else
                {
                    // With no input, every joystick model snaps back to zero rotation and the move
                    // sound is muted.
                    for (int i = 0; i < JoystickObjects.Length; i++)
                    {
                        JoystickObjects[i].eulerAngles = new Vector3(0, 0, 0);
                    }
                    SoundManager.Instance.Sound_MoveClaw.volume = 0;

                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Draws a three-point line: 10 units above the top, then the top, then the base.
        LR.SetPosition(0, Tr.position + Vector3.up * 10);
        LR.SetPosition(1, Tr.position);
        LR.SetPosition(2, ClawBase.position);

        if (CurrentClawState == ClawState.Open)
        {
            // Only Claws[0] is checked; Open becomes Idle once its local z angle passes 179°.
            if (Claws[0].transform.localEulerAngles.z > 179)
            {
                CurrentClawState = ClawState.Idle;
            }
        }

        // The popup buttons take the false side only while the bottom is left of x = -20; at every
        // other position they get true.
        if (ClawBottom.position.x < -20f)
        {
            PopupHandler.Instance.SwitchButtonsToSide(false);
        }
        else if (ClawBottom.position.x > -18)
        {
            PopupHandler.Instance.SwitchButtonsToSide(true);
        }
        else
        {
            PopupHandler.Instance.SwitchButtonsToSide(true);
        }

        // The Space key goes through the same guarded Grab as the UI button.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Grab();
        }
    }

    /// <summary>
    /// Does nothing while an item is held or a popup is open. Otherwise it opens the fingers and
    /// starts the descent, and the trigger does the rest.
    /// </summary>
    public void Grab()
    {
        if (ItemInClaw == null && !PopupHandler.Instance.PopupIsOpen)
        {
            SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_Grab);
            OpenClaw();
            ClawDown();
        }
    }

    /// <summary>
    /// JointMotor is a struct, so each motor is copied, edited and assigned back; editing the copy
    /// alone would not reach the joint.
    /// </summary>
    public void OpenClaws()
    {
        for (int i = 0; i < Claws.Length; i++)
        {
            JointMotor motor = Claws[i].motor;
            motor.targetVelocity = -ClawGrabSpeed;
            Claws[i].motor = motor;
        }
    }

    /// <summary>
    /// Arms the trigger so that touching an item can close the claw.
    /// </summary>
    public void OpenClaw()
    {
        CurrentClawState = ClawState.Open;
        ClawTrigger.enabled = true;
        OpenClaws();
    }

    /// <summary>
    /// The trigger is disarmed only when an item is held, so a close with an empty claw leaves it
    /// armed.
    /// </summary>
    public void CloseClaw()
    {
        CurrentClawState = ClawState.Close;

        if (ItemInClaw != null)
        {
            ClawTrigger.enabled = false;
        }

        for (int i = 0; i < Claws.Length; i++)
        {
            JointMotor motor = Claws[i].motor;
            motor.targetVelocity = ClawGrabSpeed;
            Claws[i].motor = motor;
        }
        StartCoroutine(WaitForClawClosed_IE());
    }

    /// <summary>
    /// Clears vertical movement at once so the descent stops. After one second it marks the fingers
    /// Idle and starts the rise.
    /// </summary>
    IEnumerator WaitForClawClosed_IE()
    {
        CurrentClawMovementState = ClawState.Idle;
        yield return new WaitForSeconds(1);
        CurrentClawState = ClawState.Idle;
        ClawUp();
    }

    public void ClawDown()
    {
        CurrentClawMovementState = ClawState.MoveDown;
    }

    public void ClawUp()
    {
        CurrentClawMovementState = ClawState.MoveUp;
    }

    public void JoystickIsDown()
    {
        JoystickDown = true;
    }

    public void JoystickIsUp()
    {
        JoystickDown = false;
        MoveLeft = false;
        MoveRight = false;
        SetJoystickSprites(1);
    }

    /// <summary>
    /// Assumes exactly three sprite objects and an id from 0 to 2; it hides all three, then shows
    /// the chosen one.
    /// </summary>
    public void SetJoystickSprites(int id)
    {
        if (JoystickStates[0].activeSelf) JoystickStates[0].SetActive(false);
        if (JoystickStates[1].activeSelf) JoystickStates[1].SetActive(false);
        if (JoystickStates[2].activeSelf) JoystickStates[2].SetActive(false);
        JoystickStates[id].SetActive(true);
    }

    public void ResetClaw()
    {
        StartCoroutine(ResetClaw_IE());
    }

    /// <summary>
    /// The top and base go kinematic while their poses are written, and the writes repeat on three
    /// consecutive frames before physics resumes. ClawBottomRb stays non-kinematic and only has its
    /// position and velocities reset.
    /// </summary>
    IEnumerator ResetClaw_IE()
    {
        ClawBaseRb.isKinematic = true;
        Rb.isKinematic = true;

        for (int i = 0; i < 3; i++)
        {
            Tr.localPosition = ClawTopSpawn;
            Rb.velocity = Vector3.zero;
            Rb.angularVelocity = Vector3.zero;

            ClawBottom.localPosition = ClawBottomSpawn;
            ClawBottomRb.velocity = Vector3.zero;
            ClawBottomRb.angularVelocity = Vector3.zero;

            ClawBase.localPosition = ClawBaseSpawn;
            ClawBaseRb.velocity = Vector3.zero;
            ClawBaseRb.angularVelocity = Vector3.zero;

            ClawBase.localEulerAngles = ClawBaseRotation;
            yield return null;
        }

        ClawBaseRb.isKinematic = false;
        Rb.isKinematic = false;
    }
}

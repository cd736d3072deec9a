/*
 * Spins its object every frame about each selected axis at Speed degrees per second. It rotates in
 * local space, or in world space when GlobalRotation is set. With DeactivateOnStart the component
 * disables itself in Start, so nothing spins until it is enabled again.
 */
using UnityEngine;

public class ObjectRotater : MonoBehaviour {

    public bool Xaxis;
    public bool Yaxis = true;
    public bool Zaxis;

    public bool GlobalRotation;

    public float Speed = 350.0f;

    private Transform Tr;

    public bool DeactivateOnStart = true;

    void Start() {
        Tr = transform;
        if (DeactivateOnStart) {
            this.enabled = false;
        }
    }

    void Update() {

        // Speed 350 at 60 frames per second turns about 5.8 degrees a frame. When several axes are
        // on, they are applied one after another in Y, X, Z order.
        if (!GlobalRotation) {
            if (Yaxis) {
                Tr.Rotate(0, Speed * Time.deltaTime, 0);
            }
            if (Xaxis) {
                Tr.Rotate(Speed * Time.deltaTime, 0, 0);
            }
            if (Zaxis) {
                Tr.Rotate(0, 0, Speed * Time.deltaTime);

            }
        }
        else {
            if (Yaxis) {
                Tr.Rotate(0, Speed * Time.deltaTime, 0, Space.World);
            }
            if (Xaxis) {
                Tr.Rotate(Speed * Time.deltaTime, 0, 0, Space.World);
            }
            if (Zaxis) {
                Tr.Rotate(0, 0, Speed * Time.deltaTime, Space.World);

            }
        }


    }
}

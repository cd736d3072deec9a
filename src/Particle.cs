/*
 * A pooled UI sprite that flies along its own up direction while slowing down. After half a second
 * it homes in on Target, or, without one, falls under growing gravity. It fades and switches
 * itself off once nearly transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Particle : MonoBehaviour
{
    public Image img;

    [HideInInspector]
    public RectTransform Tr;

    private Color col;

    public Transform Target;

    private float expltim;

    private float GravityFloat;

    private float SpeedFloat;

    public float Speed = 2f;

    private void Start()
    {
        this.SpeedFloat = this.Speed;
    }

    /// <summary>
    /// Must run before reuse: it restores full alpha and the initial speed, clears the rotation,
    /// and caches Tr, which Update and Disable rely on.
    /// </summary>
    public void Reset()
    {
        this.Tr = base.GetComponent<RectTransform>();
        this.Tr.eulerAngles = Vector3.zero;
        this.col = this.img.color;
        this.col.a = 1f;
        this.img.color = this.col;
        this.expltim = 0f;
        this.GravityFloat = 0f;
        this.SpeedFloat = this.Speed;
    }

    public void Disable()
    {
        this.Tr.eulerAngles = Vector3.zero;
        base.gameObject.SetActive(false);
    }

    private void Update()
    {
        this.expltim += Time.deltaTime;
        // Before 0.5 s have passed, a particle with a Target flies outward without gravity.
        if (this.expltim > 0.5f && this.Target != null)
        {
            this.Tr.position = Vector3.MoveTowards(this.Tr.position, this.Target.position, this.Speed * 100f * Time.deltaTime);
        }
        else
        {
            this.SpeedFloat -= Time.deltaTime;
            // Speed drops by 1 per second to a floor of Speed/20: with Speed 2 it goes from 2 to
            // 0.1 in 1.9 seconds.
            if (this.SpeedFloat < this.Speed / 20f)
            {
                this.SpeedFloat = this.Speed / 20f;
            }
            // Translate works in local space, so the Z rotation set by ParticleHandler decides the
            // direction.
            this.Tr.Translate(Vector3.up * (this.SpeedFloat * 100f) * Time.deltaTime);
            if (this.Target == null)
            {
                this.GravityFloat += Time.deltaTime * 25f;
                this.Tr.position = new Vector3(this.Tr.position.x, this.Tr.position.y - this.GravityFloat, this.Tr.position.z);
            }
        }
        this.col = this.img.color;
        // Alpha falls by 0.5 per second, so from 1 it passes 0.05 after about 1.9 seconds.
        this.col.a -= Time.deltaTime / 2f;
        this.img.color = this.col;
        if (this.col.a < 0.05f)
        {
            this.Disable();
        }
    }
}

/*
 * Fires bursts of sprites from a fixed pool of Particle objects, reused round-robin through
 * CurrentParticle. That index persists between bursts and wraps to 0, so a new burst can recycle
 * particles still in flight. ShowParticles starts a coroutine that waits Delay and then handles
 * each particle in turn: it resets the next pool entry, places it at Pos, sets its Target and
 * sprite, turns it to its slot in the circle and activates it.
 */
using System;
using System.Collections;
using UnityEngine;

public class ParticleHandler : MonoBehaviour
{
    public enum sprites
    {
        Gold,
        Diamond,
        Star,
        Feather,
        Puzzle
    }

    /// <summary>
    /// Set in Awake; PopupHandler and PowerupHandler call through it.
    /// </summary>
    public static ParticleHandler Instance;

    public Sprite Gold;

    public Sprite Diamond;

    public Sprite Star;

    public Sprite Feather;

    public Sprite Puzzle;

    public Particle[] Particles;

    public int CurrentParticle;

    private void Awake()
    {
        ParticleHandler.Instance = this;
    }

    public void ShowParticles(ParticleHandler.sprites spr, int Amount, Vector2 Pos, Transform Target = null, float Delay = 0f)
    {
        base.StartCoroutine(this.PlayParticles(spr, Amount, Pos, Target, Delay));
    }

    private IEnumerator PlayParticles(ParticleHandler.sprites spr, int Amount, Vector2 Pos, Transform Target, float Delay = 0f)
    {
        yield return new WaitForSeconds(Delay);
        for (int i = 0; i < Amount; i++)
        {
            // The division is done on integers before the float conversion, so Amount 7 gives 51,
            // not 51.4. With Amount 0 the loop body never runs, so this line never divides by
            // zero.
            float AngleStep = 360 / Amount;
            // Caps a burst at the pool size: with 10 pooled particles and Amount 15, only 10 fire.
            if (i < this.Particles.Length)
            {
                // Reset must come first because it caches the Tr used on the next line.
                this.Particles[this.CurrentParticle].Reset();
                this.Particles[this.CurrentParticle].Tr.position = Pos;
                this.Particles[this.CurrentParticle].Target = Target;
                if (spr == ParticleHandler.sprites.Gold)
                {
                    this.Particles[this.CurrentParticle].img.sprite = this.Gold;
                }
                if (spr == ParticleHandler.sprites.Diamond)
                {
                    this.Particles[this.CurrentParticle].img.sprite = this.Diamond;
                }
                if (spr == ParticleHandler.sprites.Star)
                {
                    this.Particles[this.CurrentParticle].img.sprite = this.Star;
                }
                if (spr == ParticleHandler.sprites.Feather)
                {
                    this.Particles[this.CurrentParticle].img.sprite = this.Feather;
                }
                if (spr == ParticleHandler.sprites.Puzzle)
                {
                    this.Particles[this.CurrentParticle].img.sprite = this.Puzzle;
                }
                // The angle comes from the burst index i, so with Amount 15 the fourth particle
                // turns 24*4 = 96 degrees plus a random offset of -10 to 9.
                this.Particles[this.CurrentParticle].Tr.Rotate(0f, 0f, AngleStep * (i + 1) + UnityEngine.Random.Range(-10, 10));
                this.Particles[this.CurrentParticle].gameObject.SetActive(true);
                this.CurrentParticle++;
            }
            if (this.CurrentParticle >= this.Particles.Length)
            {
                this.CurrentParticle = 0;
            }
        }
    }
}

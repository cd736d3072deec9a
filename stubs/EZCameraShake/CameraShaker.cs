// Stand-in for the EZCameraShake package: a shaker on the camera sums its running shakes, each with
// a magnitude, a roughness and fades in and out, into an offset of the camera's local position.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;

        readonly List<CameraShakeInstance> shakes = new List<CameraShakeInstance>();
        Vector3 restPosition;

        void Awake()
        {
            Instance = this;
            restPosition = transform.localPosition;
        }

        void Update()
        {
            Vector3 offset = Vector3.zero;
            foreach (CameraShakeInstance shake in shakes) offset += shake.UpdateShake(Time.deltaTime);
            shakes.RemoveAll(shake => shake.Ended && shake.DeleteOnInactive);
            transform.localPosition = restPosition + offset;
        }

        public CameraShakeInstance Shake(CameraShakeInstance shake)
        {
            shakes.Add(shake);
            return shake;
        }

        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            return Shake(new CameraShakeInstance(magnitude, roughness, fadeInTime, fadeOutTime));
        }

        /// <summary>A shake that lasts until it is faded out.</summary>
        public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime)
        {
            var shake = new CameraShakeInstance(magnitude, roughness);
            shake.StartFadeIn(fadeInTime);
            return Shake(shake);
        }
    }

    public class CameraShakeInstance
    {
        readonly float magnitude, roughness;

        public float ScaleMagnitude = 1;
        public bool DeleteOnInactive = true;

        float fade, fadeInTime, fadeOutTime, tick;
        bool sustain, oneShot;

        internal bool Ended { get; private set; }

        /// <summary>One shake: it fades in over fadeInTime, then out over fadeOutTime.</summary>
        public CameraShakeInstance(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            this.magnitude = magnitude;
            this.roughness = roughness;
            this.fadeOutTime = fadeOutTime;
            oneShot = true;
            StartFadeIn(fadeInTime);
        }

        /// <summary>A lasting shake: it runs until it is faded out.</summary>
        public CameraShakeInstance(float magnitude, float roughness)
        {
            this.magnitude = magnitude;
            this.roughness = roughness;
            DeleteOnInactive = false;
        }

        public void StartFadeIn(float time)
        {
            sustain = true;
            fadeInTime = time;
            if (time <= 0) fade = 1;
        }

        public void StartFadeOut(float time)
        {
            sustain = false;
            fadeOutTime = time;
            if (time <= 0) fade = 0;
        }

        internal Vector3 UpdateShake(float dt)
        {
            if (sustain)
            {
                fade = fadeInTime > 0 ? Mathf.Min(1, fade + dt / fadeInTime) : 1;
                if (fade >= 1 && oneShot) sustain = false;
            }
            else if (fade > 0)
            {
                fade = fadeOutTime > 0 ? Mathf.Max(0, fade - dt / fadeOutTime) : 0;
            }
            Ended = !sustain && fade <= 0;
            tick += dt * roughness;
            float strength = magnitude * ScaleMagnitude * fade * 0.1f;
            return new Vector3(Mathf.Sin(tick * 1.3f), Mathf.Sin(tick * 1.7f + 1), Mathf.Sin(tick * 2.3f + 2)) * strength;
        }
    }

    public static class CameraShakePresets
    {
        public static CameraShakeInstance Bump { get { return new CameraShakeInstance(2.5f, 4, 0.1f, 0.75f); } }

        public static CameraShakeInstance SmallBump { get { return new CameraShakeInstance(1.5f, 4, 0.1f, 0.5f); } }
    }
}

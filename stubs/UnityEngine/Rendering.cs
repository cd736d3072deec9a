// Stand-in for Unity's rendering, animation and audio classes. Nothing is drawn or heard: they keep
// their state, textures hold blank pixels (EncodeToPNG writes a real PNG through StbImageWriteSharp),
// and a one-shot sound prints its clip's name.
using System;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat { RGB24, RGBA32 }

    public enum RenderTextureFormat { ARGB32 }

    public class Texture : Object
    {
        internal byte[] pixels = new byte[0];

        public int width { get; private set; }
        public int height { get; private set; }

        internal void Allocate(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { Allocate(width, height); }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        /// <summary>Copies a block of the active render texture (or of the blank screen) into this one.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (dx >= width || dy >= height) continue;
                    for (int k = 0; k < 4; k++)
                        pixels[(dy * width + dx) * 4 + k] = from != null && sx < from.width && sy < from.height ? from.pixels[(sy * from.width + sx) * 4 + k] : (byte)0;
                }
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }
    }

    public sealed class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { Allocate(width, height); }

        public bool Create() { return true; }

        public void Release() { }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
            Array.Copy(source.pixels, dest.pixels, Math.Min(source.pixels.Length, dest.pixels.Length));
        }
    }

    public sealed class Sprite : Object { }

    public sealed class Material : Object { }

    public sealed class AudioClip : Object { }

    /// <summary>The main camera is the first active one tagged MainCamera; it looks along +z, screen points are a fixed mapping around it.</summary>
    public sealed class Camera : Behaviour
    {
        const float PixelsPerUnit = 50;

        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            return new Vector3(p.x * PixelsPerUnit + Screen.width / 2, p.y * PixelsPerUnit + Screen.height / 2, p.z);
        }

        /// <summary>The camera looks along +z: the ray starts at the screen point's place on the camera's plane.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = transform.position + new Vector3((position.x - Screen.width / 2) / PixelsPerUnit, (position.y - Screen.height / 2) / PixelsPerUnit, 0) };
        }

        /// <summary>No renderer here: nothing is drawn.</summary>
        public void Render() { }
    }

    public sealed class MeshRenderer : Component
    {
        public Material material;
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public sealed class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length) Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }

    /// <summary>No animation clips here: parameters are taken and nothing plays.</summary>
    public sealed class Animator : Behaviour
    {
        public void SetTrigger(string name) { }

        public void SetBool(string name, bool value) { }
    }

    public sealed class Animation : Behaviour
    {
        public bool Play(string animation) { return false; }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip)
        {
            if (enabled) Debug.Log("Sound: " + (clip != null ? clip.name : "none"));
        }
    }
}

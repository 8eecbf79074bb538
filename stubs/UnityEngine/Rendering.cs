// Stand-in for the Unity engine: camera, sprites, textures, sound and the immediate-mode GUI. There
// is no renderer: GUI calls are recorded for the host to read, and pixels stay blank.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The first camera on an object tagged MainCamera.
        public static Camera main => Host.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5;

        public Matrix4x4 projectionMatrix { get; set; }

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000;

        // Orthographic, from orthographicSize and the screen's aspect; z is the distance from the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            return transform.position + new Vector3((position.x / Screen.width * 2 - 1) * orthographicSize * aspect, (position.y / Screen.height * 2 - 1) * orthographicSize, position.z);
        }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        Material own;

        public Material material => own ??= new Material();

        internal override Component CopyTo(GameObject owner)
        {
            Renderer copy = (Renderer)base.CopyTo(owner);
            copy.own = new Material { color = material.color };
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public int sortingOrder { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Texture
    {
        readonly int width, height;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        // No renderer: the pixels stay blank.
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        // A PNG of the (blank) RGB pixels: one unfiltered row after another, zlib-compressed.
        public byte[] EncodeToPNG()
        {
            var rows = new MemoryStream();
            using (var zlib = new ZLibStream(rows, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++) zlib.Write(row);
            }
            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", rows.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            byte[] number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(body);
            BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(body));
            png.Write(number);
        }
    }

    public class ParticleSystem : Component
    {
        public bool loop { get; set; } = true;

        // No renderer: nothing is drawn.
        public void Play() { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute { get; set; }

        // No sound device: prints the clip it plays.
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!mute) Console.WriteLine("Sound: " + clip?.name);
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, MiddleCenter }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
    }

    // What is drawn in a frame's GUI pass, for the host to read.
    public sealed record Drawn(Rect Rect, string Text, Texture Texture);

    public static class GUI
    {
        public static void Box(Rect position, string text) => Host.Shown.Add(new Drawn(position, text, null));

        public static void Box(Rect position, string text, GUIStyle style) => Box(position, text);

        public static void DrawTexture(Rect position, Texture image) => Host.Shown.Add(new Drawn(position, null, image));
    }
}

// Stand-in for Unity's assets, audio, animation, camera and 2D physics (UnityEngine): Resources.Load reads
// Resources/<path>.<ext> beside the program; sounds print a line; colliders are boxes on the screen plane.
// Not Unity's code; written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public class RuntimeAnimatorController : Object { }

    public class AudioClip : Object { }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect => new Rect(0f, 0f, texture.width, texture.height);
    }

    public static class Resources
    {
        /// <summary>png: Sprite or Texture2D, controller: RuntimeAnimatorController, wav: AudioClip, json: a ScriptableObject; null when missing.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string sExt = typeof(T) == typeof(Sprite) || typeof(T) == typeof(Texture2D) ? ".png"
                : typeof(T) == typeof(RuntimeAnimatorController) ? ".controller"
                : typeof(T) == typeof(AudioClip) ? ".wav" : ".json";
            string sFile = Path.Combine(AppContext.BaseDirectory, "Resources", path + sExt);
            if (!File.Exists(sFile)) return null;

            Object asset;
            if (sExt == ".png")
            {
                // Width and height are big-endian at bytes 16 and 20 of a PNG's header.
                byte[] b = File.ReadAllBytes(sFile);
                Texture2D tex = new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
                asset = typeof(T) == typeof(Sprite) ? new Sprite { texture = tex } : tex;
            }
            else if (sExt == ".json") asset = (Object)JsonSerializer.Deserialize(File.ReadAllText(sFile), typeof(T), JsonUtility.Options);
            else asset = (Object)Activator.CreateInstance(typeof(T));
            asset.name = Path.GetFileName(path);
            return (T)asset;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool ignoreListenerVolume;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[sound] " + clip?.name);
        }

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.DrawOrder().Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Screen pixels are world units: the same x and y, at the camera's z.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, transform.position.z);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual bool Overlaps(Collider2D other) => false;
        internal virtual bool Contains(Vector2 point) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size, offset;

        private Rect Box()
        {
            Vector3 p = transform.position;
            return new Rect(p.x + offset.x - size.x / 2f, p.y + offset.y - size.y / 2f, size.x, size.y);
        }

        internal override bool Contains(Vector2 point)
        {
            Rect r = Box();
            return point.x >= r.x && point.x <= r.x + r.width && point.y >= r.y && point.y <= r.y + r.height;
        }

        internal override bool Overlaps(Collider2D other)
        {
            if (!(other is BoxCollider2D box)) return false;
            Rect a = Box(), b = box.Box();
            return a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> HPairs = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> Active() => Engine.DrawOrder().SelectMany(go => go.GetComponents<Collider2D>()).ToList();

        /// <summary>Every active collider under the point, in draw order (the last is drawn on top).</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) =>
            Active().Where(c => c.Contains(origin)).Select(c => new RaycastHit2D { collider = c }).ToArray();

        /// <summary>Each frame: a trigger that starts or stops overlapping another collider tells the scripts of both.</summary>
        internal static void Step()
        {
            List<Collider2D> L = Active();
            HashSet<(Collider2D, Collider2D)> HNow = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D t in L.Where(c => c.isTrigger))
                foreach (Collider2D c in L)
                    if (c.gameObject != t.gameObject && !HNow.Contains((c, t)) && t.Overlaps(c)) HNow.Add((t, c));
            foreach ((Collider2D, Collider2D) p in HNow.Where(p => !HPairs.Contains(p)).ToList()) Tell(p, "OnTriggerEnter2D");
            foreach ((Collider2D, Collider2D) p in HPairs.Where(p => !HNow.Contains(p)).ToList()) Tell(p, "OnTriggerExit2D");
            HPairs.Clear();
            HPairs.UnionWith(HNow);
        }

        private static void Tell((Collider2D, Collider2D) p, string sMethod)
        {
            foreach ((Collider2D self, Collider2D other) in new[] { p, (p.Item2, p.Item1) })
                if (self.gameObject.activeInHierarchy)
                    foreach (MonoBehaviour mb in self.GetComponents<MonoBehaviour>()) Engine.Send(mb, sMethod, other);
        }
    }
}

/*
 * Stand-in for Unity's engine components and assets (UnityEngine.Camera, CanvasGroup, Canvas,
 * AudioSource, ParticleSystem, Renderer, Material, Sprite, Ping) and for UnityEngine.UI,
 * UnityEngine.U2D and UnityEngine.SceneManagement. There is no device and no renderer: sound,
 * particles, materials and images keep their state only. The camera is orthographic for the
 * viewport, screen and world conversions; Ping does a real ICMP echo; a sprite from an atlas is a
 * new blank placeholder of that name at each ask; LoadScene swaps the scene at the end of the frame.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The enabled camera of the active object tagged MainCamera.</summary>
        public static Camera main =>
            Engine.Objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = orthographicSize * 2f, width = height * Screen.width / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - 0.5f) * width, p.y + (position.y - 0.5f) * height, p.z + position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position) =>
            new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
    }

    public class CanvasGroup : Behaviour
    {
        private float value = 1f;

        /// <summary>Clamped to [0, 1], as in Unity.</summary>
        public float alpha
        {
            get => value;
            set => this.value = Mathf.Clamp01(value);
        }
    }

    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
        public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out var v) ? v : 0f;
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    public class Sprite : Object { }

    /// <summary>A real ICMP echo, sent when the ping is made; isDone turns true once a reply has come.</summary>
    public sealed class Ping
    {
        public Ping(string address)
        {
            try
            {
                var reply = new System.Net.NetworkInformation.Ping().Send(address, 1000);
                isDone = reply.Status == System.Net.NetworkInformation.IPStatus.Success;
                time = isDone ? (int)reply.RoundtripTime : -1;
            }
            catch (System.Net.NetworkInformation.PingException)
            {
                time = -1;
            }
        }

        public bool isDone { get; }
        public int time { get; }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        /// <summary>A new blank placeholder sprite carrying the asked name: each call clones, as Unity's does.</summary>
        public Sprite GetSprite(string name) => new Sprite { name = name };
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        /// <summary>Swaps the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;

        /// <summary>The height the text would take: 40 units a line.</summary>
        public float preferredHeight => 40f * (text.Split('\n').Length);
    }

    public struct SpriteState
    {
        public Sprite pressedSprite { get; set; }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        private float current;

        public float value
        {
            get => current;
            set => current = Mathf.Clamp01(value);
        }
    }

    public class ScrollRect : Behaviour { }
}

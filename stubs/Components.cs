// Stand-in for the Unity engine's camera, sound, animation and rendering components: not the real engine.
// The camera looks straight down; the others only hold what the scripts set.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private static Camera _main;

        /// <summary>The active camera tagged MainCamera</summary>
        public static Camera main
        {
            get
            {
                if (!_main || !_main.gameObject.activeInHierarchy || !_main.gameObject.InScene || _main.tag != "MainCamera")
                {
                    _main = Engine.SceneComponents<Camera>().FirstOrDefault(x => x.tag == "MainCamera");
                }
                return _main;
            }
        }

        /// <summary>The camera rendering now</summary>
        public static Camera current { get; internal set; }

        /// <summary>Pixels per world unit: the higher the camera, the smaller the map</summary>
        private float Scale
        {
            get { return Screen.height / Mathf.Clamp(transform.position.y, 1f, 1000f); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var offset = position - transform.position;
            return new Vector3(Screen.width / 2f + offset.x * Scale, Screen.height / 2f + offset.z * Scale, -offset.y);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var origin = transform.position + new Vector3((position.x - Screen.width / 2f) / Scale, 0, (position.y - Screen.height / 2f) / Scale);
            return new Ray(origin, Vector3.down);
        }
    }

    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void Play(int stateNameHash)
        {
            state = stateNameHash.ToString();
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class ParticleSystem : Component
    {
        public int emitted;

        public void Emit(int count)
        {
            emitted += count;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TerrainData
    {
        public Vector3 size;
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData = new TerrainData();
    }
}

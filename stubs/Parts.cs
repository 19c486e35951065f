// A plain stand-in for the Unity engine, not the engine itself: animator, audio, renderer, UI,
// navigation and scene loading, with no rendering, sound or navmesh, and only the members that the
// scripts in src/ call plus what the host reads and registers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Holds the parameters the scripts set; the host reads them back to show them.</summary>
    public class Animator : Component
    {
        public float speed = 1f;
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class AudioSource : Component
    {
        /// <summary>Set by the host, to be told of each sound as it starts.</summary>
        public static Action<AudioSource> played;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played?.Invoke(this);
        }
        public void Stop() => isPlaying = false;
    }

    public class MeshRenderer : Component { }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight toward its destination each frame, at speed; there is no navmesh.</summary>
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        public float radius = 0.5f;
        public bool updatePosition = true;
        public Vector3 nextPosition;
        private Vector3 destination;

        public float remainingDistance => Vector3.Distance(nextPosition, destination);

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        private void Start() => nextPosition = transform.position;

        private void Update()
        {
            Vector3 way = destination - nextPosition;
            float step = speed * Time.deltaTime;
            nextPosition = way.magnitude <= step ? destination : nextPosition + way.normalized * step;
            if (updatePosition)
            {
                transform.position = nextPosition;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string active;

        /// <summary>Host side: the code that builds a scene's objects, as the scene file would.</summary>
        public static void AddScene(string name, Action build) => builders[name] = build;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Removes every object and builds the scene anew.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Clear();
            active = sceneName;
            builders[sceneName]();
        }
    }
}

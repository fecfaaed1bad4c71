// Plain stand-in for the Unity engine: the player loop, scenes and physics, and Host, the controls
// (not Unity's own) through which the example plays the part of the Unity player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        private static readonly List<(GameObject, float)> Doomed = new List<(GameObject, float)>();
        private static readonly HashSet<(BoxCollider2D, BoxCollider2D)> Touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        internal static HashSet<KeyCode> Down = new HashSet<KeyCode>(), Up = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
        private static bool _loading;
        internal static string SceneName, PendingScene;

        public static bool QuitRequested { get; internal set; }

        /// <summary>The active scene's objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> SceneObjects { get { return Objects.Where(o => !o.Destroyed); } }

        /// <summary>Registers what a scene file would hold: build makes its objects and sets their fields.</summary>
        public static void Register(string scene, Action build) { Scenes[scene] = build; }

        /// <summary>Starts the player afresh on dataPath and loads the first scene.</summary>
        public static void Start(string dataPath, string scene)
        {
            Kill(Objects.ToArray());
            Application.persistentDataPath = dataPath;
            Directory.CreateDirectory(dataPath);
            PlayerPrefs.Load();
            Time.Reset();
            QuitRequested = false;
            Load(scene);
        }

        /// <summary>Presses a key: down in the next frame, up in the one after.</summary>
        public static void Press(KeyCode key) { _pressed.Add(key); }

        /// <summary>OnApplicationQuit, then the scene ends.</summary>
        public static void Quit()
        {
            foreach (var behaviour in Behaviours())
                behaviour.Send("OnApplicationQuit");
            Kill(Objects.ToArray());
        }

        public static void Frame()
        {
            Time.Advance();
            Up = Down;
            Down = _pressed;
            _pressed = new HashSet<KeyCode>();
            // Scripts added after this snapshot have not started, so Update would skip them anyway.
            var behaviours = Behaviours();
            foreach (var behaviour in behaviours)
                if (behaviour.Live && !behaviour.Started)
                {
                    behaviour.Started = true;
                    behaviour.Send("Start");
                }
            // Unity steps physics on a fixed timestep, while here it runs once per frame with each
            // frame's deltaTime. No FixedUpdate or LateUpdate message is ever sent.
            Physics();
            foreach (var behaviour in behaviours)
                if (behaviour.Live && behaviour.Started)
                    behaviour.Send("Update");
            foreach (var routine in Routines.ToArray())
                if (!routine.Done && routine.Ready())
                    routine.Step();
            Routines.RemoveAll(r => r.Done);
            foreach (var doomed in Doomed.Where(d => d.Item2 <= Time.time).ToArray())
            {
                Doomed.Remove(doomed);
                Kill(doomed.Item1);
            }
            if (PendingScene == null)
                return;
            Kill(Objects.ToArray());
            Load(PendingScene);
        }

        private static MonoBehaviour[] Behaviours()
        {
            return Objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToArray();
        }

        private static T[] Live<T>()
        {
            return Objects.Where(o => !o.Destroyed && o.activeInHierarchy).SelectMany(o => o.Components).OfType<T>().ToArray();
        }

        private static void Load(string scene)
        {
            PendingScene = null;
            SceneName = scene;
            _loading = true;
            Scenes[scene]();
            _loading = false;
            foreach (var gameObject in Objects.ToArray())
                Refresh(gameObject);
        }

        internal static void Created(GameObject gameObject)
        {
            // Objects made while a scene loads belong to it; others are prefabs and get no calls.
            if (!_loading)
                return;
            gameObject.InScene = true;
            Objects.Add(gameObject);
        }

        /// <summary>Calls OnEnable or OnDisable on the scripts whose object became active or inactive.</summary>
        internal static void Refresh(GameObject gameObject)
        {
            foreach (var behaviour in gameObject.Components.OfType<MonoBehaviour>())
            {
                var live = gameObject.InScene && !_loading && !gameObject.Destroyed && behaviour.enabled && gameObject.activeInHierarchy;
                if (live == behaviour.Live)
                    continue;
                behaviour.Live = live;
                if (live)
                {
                    behaviour.Send("OnEnable");
                    continue;
                }
                StopCoroutines(behaviour);
                behaviour.Send("OnDisable");
            }
            foreach (var child in gameObject.transform.Children.ToArray())
                Refresh(child.gameObject);
        }

        private static void StopCoroutines(MonoBehaviour behaviour)
        {
            foreach (var routine in Routines.Where(r => r.Owner == behaviour))
                routine.Done = true;
        }

        internal static GameObject Copy(GameObject original, Vector3 position, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            var map = new Dictionary<Object, Object> { [original] = copy, [original.transform] = copy.transform };
            foreach (var component in original.Components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                clone.gameObject = copy;
                copy.Components.Add(clone);
                map[component] = clone;
            }
            // Field values are copied; references inside the copied object point at the copy.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Unity's Instantiate copies only serialized fields. Here every instance
                        // field declared below MonoBehaviour, Behaviour or Component is copied,
                        // private and non-serialized ones included.
                        var value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out var mapped) ? mapped : value);
                    }
            copy.transform.position = position;
            copy.transform.SetParent(parent);
            copy.InScene = true;
            Objects.Add(copy);
            copy.SetActive(original.activeSelf);
            return copy;
        }

        internal static void Destroy(GameObject gameObject, float delay)
        {
            Doomed.Add((gameObject, Time.time + delay));
        }

        /// <summary>Ends objects and their children: OnDisable for all, then OnDestroy for all.</summary>
        private static void Kill(params GameObject[] gameObjects)
        {
            var all = new List<GameObject>();
            void Collect(GameObject gameObject)
            {
                if (gameObject.Destroyed || all.Contains(gameObject))
                    return;
                all.Add(gameObject);
                foreach (var child in gameObject.transform.Children)
                    Collect(child.gameObject);
            }
            foreach (var gameObject in gameObjects)
                Collect(gameObject);
            var behaviours = all.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToArray();
            foreach (var behaviour in behaviours.Where(b => b.Live))
            {
                behaviour.Live = false;
                StopCoroutines(behaviour);
                behaviour.Send("OnDisable");
            }
            foreach (var behaviour in behaviours)
                behaviour.Send("OnDestroy");
            foreach (var gameObject in all)
            {
                gameObject.Destroyed = true;
                gameObject.Components.ForEach(c => c.Destroyed = true);
                gameObject.transform.parent?.Children.Remove(gameObject.transform);
                Objects.Remove(gameObject);
            }
            if (Objects.Count == 0)
            {
                Routines.Clear();
                Doomed.Clear();
            }
        }

        /// <summary>Bodies move by their velocity; box pairs that start to overlap, one a trigger, get OnTriggerEnter2D.</summary>
        private static void Physics()
        {
            foreach (var body in Live<Rigidbody2D>())
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            var boxes = Live<BoxCollider2D>();
            Touching.RemoveWhere(pair => pair.Item1.Destroyed || pair.Item2.Destroyed);
            for (var i = 0; i < boxes.Length; i++)
                for (var j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    // Overlap uses only the transform positions and box sizes, with no offset,
                    // scale or rotation. Neither object needs a Rigidbody2D, whereas Unity sends
                    // trigger messages only when one has one. OnTriggerStay2D and OnTriggerExit2D
                    // are never sent.
                    var overlap = (a.isTrigger || b.isTrigger)
                        && Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y;
                    if (!overlap)
                        Touching.Remove((a, b));
                    else if (Touching.Add((a, b)))
                    {
                        foreach (var behaviour in a.gameObject.Components.OfType<MonoBehaviour>().ToArray())
                            behaviour.Send("OnTriggerEnter2D", b);
                        foreach (var behaviour in b.gameObject.Components.OfType<MonoBehaviour>().ToArray())
                            behaviour.Send("OnTriggerEnter2D", a);
                    }
                }
        }
    }
}

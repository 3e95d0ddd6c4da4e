// Stand-in for the Unity engine (UnityEngine): scene objects, components and the frame loop that runs
// their messages (Start, Update, OnEnable, OnDrawGizmos) and coroutines. It is not the engine: there is no
// renderer, and what a player would see change is written to standard output instead. EngineLoop is the
// stand-in's own driver, used by the start and the tests in place of the engine's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return EngineLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Unlike Unity, deactivating sends no OnDisable. Only a change from inactive to active
            // in the hierarchy sends messages, and those are OnEnable.
            if (active == value) return;
            bool wasActive = activeInHierarchy;
            active = value;
            Console.WriteLine((value ? "[shown] " : "[hidden] ") + name);
            if (!wasActive && activeInHierarchy) EngineLoop.Enable(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake on a new component before OnEnable; this stub sends only OnEnable.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (transform != null && activeInHierarchy) EngineLoop.Send(component, "OnEnable");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return EngineLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public sealed class Transform : Component
    {
        public Vector3 position { get; set; }
        public Transform parent { get; set; }

        internal bool IsInside(GameObject root)
        {
            return gameObject == root || (parent != null && parent.IsInside(root));
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In Unity, enabled is a property whose change calls OnEnable or OnDisable; setting this
        /// field calls neither.
        /// </summary>
        public bool enabled = true;
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal float resumeAt;
        internal int lastFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (EngineLoop.Step(coroutine)) EngineLoop.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            EngineLoop.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The stand-in's frame loop. Each frame: the answers that services queued for it, then Start for every
    /// active behaviour not yet started, Update for every active one, and the coroutines that are due.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static List<Action> answers = new List<Action>();
        private static int frame;

        /// <summary>Runs the action at the start of the next frame, as a plug-in answers on a later frame.</summary>
        public static void Later(Action answer)
        {
            answers.Add(answer);
        }

        public static void Frame()
        {
            frame++;
            // Unity measures deltaTime each frame; here it is fixed, at 1/60 s when no target
            // frame rate is set.
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            Time.time += Time.deltaTime;

            List<Action> due = answers;
            answers = new List<Action>();
            foreach (Action answer in due) answer();

            foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(b => b.started)) Send(behaviour, "Update");

            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.owner.gameObject.activeInHierarchy) coroutines.Remove(coroutine);
                else if (frame > coroutine.lastFrame && Time.time >= coroutine.resumeAt && !Step(coroutine)) coroutines.Remove(coroutine);
            }
            Input.Clear();
        }

        /// <summary>Runs frames for the given time at the target frame rate.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end) Frame();
        }

        /// <summary>What the editor's scene view does: OnDrawGizmos on every active behaviour.</summary>
        public static void DrawGizmos()
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours()) Send(behaviour, "OnDrawGizmos");
        }

        /// <summary>Empties the scene and every stand-in's state, for a new run in the same process.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            answers.Clear();
            frame = 0;
            Time.time = 0;
            Application.targetFrameRate = -1;
            Input.Clear();
            Advertisements.Advertisement.Reset();
            Analytics.Analytics.events.Clear();
            AndroidInAppPurchaseManager.Reset();
            IOSInAppPurchaseManager.Reset();
            SA.IOSNative.iCloud.iCloudManager.Reset();
            GooglePlayConnection.Reset();
            GooglePlayManager.Reset();
        }

        internal static bool Step(Coroutine coroutine)
        {
            coroutine.lastFrame = frame;
            if (!coroutine.routine.MoveNext()) return false;
            // Any yielded value other than WaitForSeconds, including a yielded Coroutine or
            // IEnumerator, resumes on the next frame. Unity waits for a yielded coroutine to
            // finish.
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = Time.time + (wait != null ? wait.seconds : 0f);
            return true;
        }

        internal static void Enable(GameObject root)
        {
            foreach (GameObject shown in objects.Where(o => o.transform.IsInside(root) && o.activeInHierarchy).ToArray())
            {
                foreach (Component component in shown.components.ToArray()) Send(component, "OnEnable");
            }
        }

        internal static void Send(Component component, string message)
        {
            Behaviour behaviour = component as Behaviour;
            if (behaviour == null || !behaviour.enabled) return;
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method == null) return;
            try
            {
                method.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private static MonoBehaviour[] ActiveBehaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();
        }
    }
}

// Stand-in for the game engine's MonoBehaviour, coroutines and yield instructions, and EngineHost: the
// frame loop that plays the engine's part (time, Start, Update, Invoke, coroutines, end of frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done, endOfFrame;
        internal int frame;
        internal Func<bool> ready;

        // Runs the routine to its next yield and records what it waits for.
        internal void Step()
        {
            if (done) return;
            if (!owner.gameObject.activeInHierarchy || !routine.MoveNext()) {
                done = true;
                return;
            }
            ready = null;
            endOfFrame = false;
            frame = Time.frameCount + 1;
            var y = routine.Current;
            if (y is WaitForEndOfFrame) {
                endOfFrame = true;
            } else if (y is WaitForSecondsRealtime r) {
                float until = Time.realtimeSinceStartup + r.seconds;
                ready = () => Time.realtimeSinceStartup >= until;
            } else if (y is Coroutine c) {
                ready = () => c.done;
            }
        }
    }

    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();

        /// <summary>Runs one frame of the given real length.</summary>
        public static void Frame(float realSeconds = 1 / 30f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = realSeconds;
            Time.deltaTime = realSeconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += realSeconds;
            keysDown.Clear();
            keysDown.UnionWith(keysNext);
            keysNext.Clear();

            var behaviours = Behaviours();
            foreach (var b in behaviours.Where(b => !b.started && b.isActiveAndEnabled && !b.destroyed)) {
                b.started = true;
                Call(b, "Start");
            }
            // Only Start and Update are sent here, while Unity also sends FixedUpdate, LateUpdate
            // and other per-frame messages, which this loop never calls.
            foreach (var b in behaviours.Where(b => b.started && b.isActiveAndEnabled && !b.destroyed).ToArray())
                Call(b, "Update");

            foreach (var inv in invokes.Where(i => i.due <= Time.time).ToArray()) {
                invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method);
            }
            foreach (var c in coroutines.ToArray())
                if (!c.endOfFrame && c.frame <= Time.frameCount && (c.ready == null || c.ready())) c.Step();
            foreach (var c in coroutines.Where(c => c.endOfFrame).ToArray()) c.Step();
            coroutines.RemoveAll(c => c.done);
            keysDown.Clear();
        }

        public static void PressKey(KeyCode key) { keysNext.Add(key); }

        /// <summary>Destroys every object and resets time, input and the frame counter.</summary>
        public static void Reset()
        {
            foreach (var g in objects) {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            keysDown.Clear();
            keysNext.Clear();
            Time.frameCount = 0;
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Screen.width = 1280;
            Screen.height = 720;
            RenderTexture.active = null;
        }

        static List<Behaviour> Behaviours()
        {
            return objects.ToArray().SelectMany(g => g.components.OfType<Behaviour>()).ToList();
        }

        internal static void StopCoroutines(Behaviour owner)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner)) c.done = true;
        }

        // Lifecycle messages and Invoke find their method by name up the type chain, private or public.
        internal static void Call(Behaviour target, string method)
        {
            for (var t = target.GetType(); t != typeof(Behaviour); t = t.BaseType) {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (m != null) {
                    try {
                        // A Start declared to return IEnumerator only has its enumerator created
                        // here, so none of its body runs, whereas Unity runs such a Start as a
                        // coroutine.
                        m.Invoke(target, null);
                    } catch (TargetInvocationException e) {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
            }
        }
    }
}

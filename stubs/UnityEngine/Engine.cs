// Stand-in for the Unity player loop: frames of a fixed game-time step, the lifecycle messages,
// coroutines, Invoke and a single-thread SynchronizationContext. The host calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 30f;
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<(float at, MonoBehaviour target, string method)> Invokes = new List<(float, MonoBehaviour, string)>();
        internal static readonly List<Task> InFlight = new List<Task>();
        internal static event Action Tick = () => { };
        private static readonly FrameContext Context = new FrameContext();

        public static int ErrorCount { get; internal set; }
        public static bool QuitRequested { get; internal set; }

        /// <summary>Set by the host: keys pressed and touches for the next frame only.</summary>
        public static readonly List<KeyCode> Keys = new List<KeyCode>();
        public static readonly List<Touch> Touches = new List<Touch>();

        public static void Init()
        {
            SynchronizationContext.SetSynchronizationContext(Context);
        }

        public static void Frame()
        {
            // Game time grows by a fixed Step each frame however long the frame really took; in
            // Unity, time and deltaTime follow the real frame duration.
            Time.time += Step;
            Time.deltaTime = Step;
            InFlight.RemoveAll(request => request.IsCompleted);
            if (InFlight.Count > 0) Task.WaitAny(InFlight.ToArray(), 20);

            foreach (var go in GameObject.All.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var m in go.Components.OfType<MonoBehaviour>().ToArray())
                {
                    if (m.Destroyed || !m.enabled || !go.activeInHierarchy) continue;
                    if (!m.Started)
                    {
                        m.Started = true;
                        m.Message("Start");
                    }
                    // Only Start and Update are sent each frame; LateUpdate and FixedUpdate, which
                    // Unity calls, never run here.
                    m.Message("Update");
                }
            }

            foreach (var invoke in Invokes.Where(i => i.at <= Time.time).ToArray())
            {
                Invokes.Remove(invoke);
                if (invoke.target != null) invoke.target.Message(invoke.method);
            }

            RunCoroutines(false);
            Context.Pump();
            Tick();
            RunCoroutines(true);
            Keys.Clear();
            Touches.Clear();
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in Coroutines.ToArray())
            {
                if (co.Done) continue;
                if (co.Owner == null || !co.Owner.gameObject.activeInHierarchy) co.Done = true;
                else if (co.Ready(endOfFrame)) co.Step();
            }
            Coroutines.RemoveAll(c => c.Done);
        }

        /// <summary>Application.Quit: OnApplicationQuit on every component, then the host stops.</summary>
        public static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (var go in GameObject.All.ToArray())
            {
                foreach (var m in go.Components.OfType<MonoBehaviour>().ToArray()) m.Message("OnApplicationQuit");
            }
        }

        private class FrameContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<(SendOrPostCallback, object)> _queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => _queue.Enqueue((d, state));

            public override void Send(SendOrPostCallback d, object state) => d(state);

            public void Pump()
            {
                for (int n = _queue.Count; n > 0 && _queue.TryDequeue(out var item); n--)
                {
                    try
                    {
                        item.Item1(item.Item2);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.ToString());
                    }
                }
            }
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _waitFor;
        private int _frame;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            switch (_waitFor)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case WaitForSeconds w:
                    return !endOfFrame && Time.time >= w.Until;
                case WaitUntil w:
                    return !endOfFrame && w.Predicate();
                case Coroutine c:
                    return !endOfFrame && c.Done;
                case AsyncOperation op:
                    return !endOfFrame && op.isDone;
                default:
                    return !endOfFrame && _frame != Time.FrameCount;
            }
        }

        internal void Step()
        {
            _frame = Time.FrameCount;
            while (_stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError($"{Owner?.GetType().Name} coroutine: {e}");
                    Done = true;
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds w) w.Until = Time.time + w.Seconds;
                if (current is WaitUntil u && u.Predicate()) continue;
                _waitFor = current;
                return;
            }
            Done = true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        internal float Until;

        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> Predicate;

        public WaitUntil(Func<bool> predicate) => Predicate = predicate;
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// An operation counts as done at once unless Check is replaced; in Unity it finishes over
        /// later frames.
        /// </summary>
        internal Func<bool> Check = () => true;
        /// <summary>
        /// Setting this false holds nothing back here; in Unity, isDone stays false until it is set
        /// true again.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone => Check();
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        internal static int FrameCount => (int)Math.Round(time / Engine.Step);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));

        public static void LogWarning(object message) => Log("warning: " + message);

        public static void LogError(object message)
        {
            // Besides logging, each error raises Engine.ErrorCount, a counter that Unity's Debug
            // does not have.
            Engine.ErrorCount++;
            Log("error: " + message);
        }
    }
}

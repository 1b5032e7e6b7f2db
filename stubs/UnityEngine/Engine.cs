// Stand-in for Unity's player loop (Unity cannot run here). A host builds a scene in code, then each
// Step() is one 0.02 s frame: Awake and Main, Start, FixedUpdate, contacts, due invokes and
// coroutines, Update, LateUpdate, OnGUI, and the destroys that are due.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Call { public MonoBehaviour owner; public string method; public IEnumerator routine; public double due; public float rate; public int frame; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Call> calls = new List<Call>();
		static readonly List<(GameObject target, double due)> doomed = new List<(GameObject, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frame;
		static double now;

		internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy);

		static List<MonoBehaviour> Scripts() => Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

		static void Broadcast(string message) => Scripts().Where(b => b.started).ToList().ForEach(b => Send(b, message));

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++) {
				Step();
			}
		}

		public static void Step()
		{
			// Awake runs at the next Step after a script is added, not inside AddComponent as in
			// Unity.
			foreach (var script in Scripts().Where(b => !b.awake && b.isActiveAndEnabled)) {
				script.awake = true;
				Send(script, "Awake");
				Send(script, "Main");
			}
			foreach (var script in Scripts().Where(b => b.awake && !b.started && b.isActiveAndEnabled)) {
				script.started = true;
				Send(script, "Start");
			}
			// FixedUpdate runs exactly once per Step, whereas Unity may run it zero or several
			// times per frame.
			Broadcast("FixedUpdate");
			Contacts();
			foreach (var call in calls.ToList()) {
				if (!call.owner) {
					calls.Remove(call);
				} else if (call.frame <= frame && call.due <= now + 1e-4) {
					if (call.routine != null) {
						Resume(call);
					} else {
						if (call.rate < 0) {
							calls.Remove(call);
						} else {
							call.due += call.rate;
						}
						Send(call.owner, call.method);
					}
				}
			}
			Broadcast("Update");
			Broadcast("LateUpdate");
			GUI.labels.Clear();
			Broadcast("OnGUI");
			frame++;
			// Time advances by a fixed 0.02 s each Step, while Unity's frame time varies.
			now = frame * 0.02;
			Time.time = (float) now;
			foreach (var d in doomed.Where(d => d.due <= now + 1e-4).ToList()) {
				doomed.Remove(d);
				Kill(d.target);
			}
			objects.RemoveAll(g => g.destroyed);
		}

		// Loading a scene: every root that DontDestroyOnLoad did not mark goes at once.
		public static void Clear()
		{
			objects.Where(g => g.transform.parent is null && !g.kept).ToList().ForEach(Kill);
			objects.RemoveAll(g => g.destroyed);
			touching.Clear();
		}

		internal static void Destroy(GameObject target, float delay) => doomed.Add((target, now + delay));

		static void Kill(GameObject target)
		{
			if (target.destroyed) {
				return;
			}
			target.transform.SetParent(null, false);
			void Mark(Transform t)
			{
				t.gameObject.destroyed = true;
				t.gameObject.components.ForEach(c => c.destroyed = true);
				foreach (Transform child in t) {
					Mark(child);
				}
			}
			Mark(target.transform);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay, float rate) =>
			calls.Add(new Call { owner = owner, method = method, due = now + delay, rate = rate });

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var call = new Call { owner = owner, routine = routine };
			calls.Add(call);
			Resume(call);
		}

		// Runs a coroutine to its next yield: WaitForSeconds waits game time, anything else a frame.
		static void Resume(Call call)
		{
			bool more = false;
			Guard(call.owner, "coroutine", () => more = call.routine.MoveNext());
			if (!more) {
				calls.Remove(call);
				return;
			}
			call.frame = frame + 1;
			call.due = call.routine.Current is WaitForSeconds wait ? now + wait.seconds : 0;
		}

		// Calls a message by name, private ones too; one that returns IEnumerator runs as a coroutine.
		internal static void Send(MonoBehaviour script, string message, object argument = null)
		{
			if (!script.isActiveAndEnabled) {
				return;
			}
			var key = (script.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method)) {
				methods[key] = method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (method != null) {
				Guard(script, message, () => {
					if (method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument }) is IEnumerator routine) {
						StartCoroutine(script, routine);
					}
				});
			}
		}

		// An exception in one message is printed, as Unity's console would, and the loop goes on.
		static void Guard(MonoBehaviour script, string message, Action action)
		{
			try {
				action();
			} catch (Exception e) {
				Exception cause = (e as TargetInvocationException)?.InnerException ?? e;
				Debug.LogError(cause.GetType().Name + ": " + cause.Message + " (" + script.GetType().Name + "." + message + ")");
			}
		}

		internal static List<Collider> Colliders() =>
			Live().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && !(c is WheelCollider)).ToList();

		// Every pair of overlapping boxes: triggers get OnTriggerEnter (first step) and OnTriggerStay,
		// other pairs OnCollisionStay each step and OnCollisionExit when the overlap ends.
		static void Contacts()
		{
			List<Collider> colliders = Colliders();
			var overlapping = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					bool trigger = a.isTrigger || b.isTrigger, was = touching.Contains((a, b));
					a.Bounds(out Vector3 amin, out Vector3 amax);
					b.Bounds(out Vector3 bmin, out Vector3 bmax);
					var low = new Vector3(Math.Max(amin.x, bmin.x), Math.Max(amin.y, bmin.y), Math.Max(amin.z, bmin.z));
					var high = new Vector3(Math.Min(amax.x, bmax.x), Math.Min(amax.y, bmax.y), Math.Min(amax.z, bmax.z));
					void Tell(string message)
					{
						foreach (var (self, other) in new[] { (a, b), (b, a) }) {
							object argument = trigger ? other : new Collision(other, (low + high) / 2);
							self.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, message, argument));
						}
					}
					if (low.x < high.x && low.y < high.y && low.z < high.z) {
						overlapping.Add((a, b));
						if (trigger && !was) {
							Tell("OnTriggerEnter");
						}
						Tell(trigger ? "OnTriggerStay" : "OnCollisionStay");
					} else if (was && !trigger) {
						Tell("OnCollisionExit");
					}
				}
			}
			touching = overlapping;
		}
	}
}

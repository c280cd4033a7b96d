// Plain stand-in for Unity's player loop: Step plays one frame. Start once, then Update on every
// enabled script of every active object, then coroutines by name; the frame's clicks are cleared.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class PlayerLoop {
		internal class Coroutine {
			internal MonoBehaviour owner;
			internal string name;
			internal IEnumerator routine;
			internal double resumeAt;
		}
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static double clock;

		public static void Clear() {
			GameObject.all.Clear();
			coroutines.Clear();
		}

		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			clock += deltaTime;
			var scripts = GameObject.Active<MonoBehaviour>().Where(s => s.enabled).ToList();
			foreach (var script in scripts.Where(s => !s.started)) {
				script.started = true;
				Call(script, "Start");
			}
			foreach (var script in scripts) Call(script, "Update");
			foreach (var coroutine in coroutines.ToArray()) {
				if (coroutines.Contains(coroutine) && clock >= coroutine.resumeAt - 0.0001) Resume(coroutine);
			}
			Input.mouseButtonDown = Input.mouseButtonUp = false;
		}

		internal static void StartCoroutine(MonoBehaviour owner, string name) {
			var coroutine = new Coroutine { owner = owner, name = name, routine = (IEnumerator)Call(owner, name) };
			coroutines.Add(coroutine);
			Resume(coroutine);
		}

		static void Resume(Coroutine coroutine) {
			// Every yielded value is cast to WaitForSeconds, so yield return null throws here,
			// where Unity would wait one frame.
			if (coroutine.routine.MoveNext()) coroutine.resumeAt = clock + ((WaitForSeconds)coroutine.routine.Current).seconds;
			else coroutines.Remove(coroutine);
		}

		internal static object Call(object target, string methodName, params object[] args) =>
			target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
	}
}

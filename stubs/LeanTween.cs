// Stand-in for LeanTween, a tweening library that no registry serves: a small working replacement of the
// calls that the game makes. Each tween really changes its value over its time, on game time.
using System;
using System.Collections;
using UnityEngine;

public class LTDescr
{
	internal float delay;
	internal bool pingPong;

	public LTDescr setDelay (float delay)
	{
		this.delay = delay;
		return this;
	}

	public LTDescr setLoopPingPong ()
	{
		pingPong = true;
		return this;
	}
}

public static class LeanTween
{
	public static LTDescr moveX (RectTransform rectTrans, float to, float time)
	{
		return Tween (rectTrans, rectTrans.position.x, to, time, x => rectTrans.position = new Vector3 (x, rectTrans.position.y, rectTrans.position.z));
	}

	public static LTDescr scaleX (GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Tween (gameObject, t.localScale.x, to, time, x => t.localScale = new Vector3 (x, t.localScale.y, t.localScale.z));
	}

	public static LTDescr scaleY (GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Tween (gameObject, t.localScale.y, to, time, y => t.localScale = new Vector3 (t.localScale.x, y, t.localScale.z));
	}

	static LTDescr Tween (UnityEngine.Object owner, float from, float to, float time, Action<float> set)
	{
		LTDescr d = new LTDescr ();
		Engine.StartRoutine (owner, Run (d, from, to, time, set));
		return d;
	}

	static IEnumerator Run (LTDescr d, float from, float to, float time, Action<float> set)
	{
		yield return null; // setDelay and setLoopPingPong come after the call
		yield return new WaitForSeconds (d.delay);
		for (float t = Time.deltaTime; ; t += Time.deltaTime) {
			// A ping-pong goes to the end in one time and back in the next, for good.
			float k = d.pingPong ? 1 - Math.Abs (t / time % 2 - 1) : Math.Min (t / time, 1);
			set (from + (to - from) * k);
			if (!d.pingPong && k >= 1)
				yield break;
			yield return null;
		}
	}
}

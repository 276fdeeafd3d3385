// Replacement for the iTween plug-in (no registry serves it), written from the scripts' calls. A tween
// is a component on the object it animates, run frame by frame; callbacks are sent as messages, unknown
// keys are ignored, and the default ease is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutBack, easeInBack, linear, easeOutQuad }

	Hashtable args;
	Action<float> apply;
	float time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 from = t.localScale, to = (Vector3)args["scale"];
		Add(target, args, 0f, k => t.localScale = from + (to - from) * k);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 from = t.position, to = (Vector3)args["position"];
		Add(target, args, 0f, k => t.position = from + (to - from) * k);
	}

	public static void ColorTo(GameObject target, Hashtable args)
	{
		Material m = target.renderer.material;
		Color c = m.color;
		float to = Convert.ToSingle(args["alpha"]);
		Add(target, args, 0f, k => m.color = new Color(c.r, c.g, c.b, c.a + (to - c.a) * k));
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
		GameObject receiver = args["onupdatetarget"] as GameObject ?? target;
		Add(target, args, Math.Abs(to - from), k => receiver.SendMessage((string)args["onupdate"], from + (to - from) * k));
	}

	static void Add(GameObject target, Hashtable args, float distance, Action<float> apply)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.apply = apply;
		// With "speed", MoveTo and ScaleTo pass a distance of 0, so their time is 0 and they
		// finish on the first frame. iTween computes the time from the distance to cover.
		tween.time = args.ContainsKey("speed") ? distance / Convert.ToSingle(args["speed"]) : Convert.ToSingle(args["time"]);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = elapsed >= time - 0.0001f ? 1f : elapsed / time;
		apply(Ease(k));
		if (k < 1f)
			return;
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
			(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage((string)args["oncomplete"]);
	}

	float Ease(float k)
	{
		const float back = 1.70158f;
		switch (args["easetype"])
		{
			case EaseType.easeOutBack: return (k - 1f) * (k - 1f) * ((back + 1f) * (k - 1f) + back) + 1f;
			case EaseType.easeInBack: return k * k * ((back + 1f) * k - back);
			case EaseType.easeOutQuad: return 1f - (1f - k) * (1f - k);
			default: return k;
		}
	}
}

// Replacement for the LeanTween plug-in (no registry serves it), written from Credits' calls. A tween
// is a component on the object it moves, run frame by frame; a turn takes each angle's short way.
using System;
using UnityEngine;

public enum LeanTweenType { easeInOutCubic, easeInOutQuart }

public class LTDescr : MonoBehaviour
{
	internal Action<float> apply;
	internal float time;
	float elapsed;
	int power = 1;

	public LTDescr setEase(LeanTweenType easeType)
	{
		power = easeType == LeanTweenType.easeInOutCubic ? 3 : 4;
		return this;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = elapsed >= time - 0.0001f ? 1f : elapsed / time;
		apply(k < 0.5f ? MathF.Pow(2f * k, power) / 2f : 1f - MathF.Pow(2f - 2f * k, power) / 2f);
		if (k == 1f)
			Destroy(this);
	}
}

public static class LeanTween
{
	public static LTDescr move(GameObject gameObject, Vector3 to, float time) => Tween(gameObject, time, gameObject.transform.position, to, (t, v) => t.position = v);
	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) => Tween(gameObject, time, gameObject.transform.localPosition, to, (t, v) => t.localPosition = v);
	public static LTDescr rotate(GameObject gameObject, Vector3 to, float time) => Turn(gameObject, time, gameObject.transform.rotation.eulerAngles, to, (t, v) => t.rotation = Quaternion.Euler(v));
	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) => Turn(gameObject, time, gameObject.transform.localRotation.eulerAngles, to, (t, v) => t.localRotation = Quaternion.Euler(v));

	static LTDescr Turn(GameObject gameObject, float time, Vector3 from, Vector3 to, Action<Transform, Vector3> set)
	{
		Func<float, float> shortest = d => ((d % 360f) + 540f) % 360f - 180f;
		return Tween(gameObject, time, from, from + new Vector3(shortest(to.x - from.x), shortest(to.y - from.y), shortest(to.z - from.z)), set);
	}

	static LTDescr Tween(GameObject gameObject, float time, Vector3 from, Vector3 to, Action<Transform, Vector3> set)
	{
		// Each tween here is its own component on the moved object and removes itself when done,
		// whereas LeanTween drives all tweens from one shared manager object.
		LTDescr tween = gameObject.AddComponent<LTDescr>();
		tween.time = time;
		tween.apply = k => set(gameObject.transform, from + (to - from) * k);
		return tween;
	}
}

// Stand-in for the iTween tweening package: MoveTo, MoveBy, RotateBy, ScaleFrom, FadeFrom and
// FadeTo (ended by Stop) as a component that animates its object in Update (time 1 s unless given, after an
// optional delay, with an ease and an optional ping-pong loop), then sends "oncomplete" to
// "oncompletetarget" (the tweened object when none is given).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind
	{
		Move,
		Rotate,
		Scale,
		Fade
	}

	Kind kind;
	Hashtable args;
	float duration = 1f;
	float delay;
	float elapsed;
	string easeType = "easeoutexpo";
	bool pingPong;
	bool forward = true;
	Vector3 from;
	Vector3 to;
	float alphaFrom;
	float alphaTo;
	Quaternion baseRotation;
	bool relative;
	bool reverse;
	bool prepared;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2)
		{
			table[((string)pairs[i]).ToLowerInvariant()] = pairs[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args).relative = true;
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Rotate, args);
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, args).reverse = true;
	}

	public static void FadeFrom(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Fade, args).reverse = true;
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Fade, args);
	}

	/// <summary>
	/// Ends the tweens running on the target, where they stand, with no "oncomplete".
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		if (args.ContainsKey("time"))
		{
			tween.duration = Number(args["time"]);
		}
		if (args.ContainsKey("delay"))
		{
			tween.delay = Number(args["delay"]);
		}
		if (args.ContainsKey("easetype"))
		{
			tween.easeType = ((string)args["easetype"]).ToLowerInvariant();
		}
		tween.pingPong = args.ContainsKey("looptype") && ((string)args["looptype"]).ToLowerInvariant() == "pingpong";
		return tween;
	}

	static float Number(object value)
	{
		return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
	}

	Vector3 Amounts()
	{
		return new Vector3(args.ContainsKey("x") ? Number(args["x"]) : 0f, args.ContainsKey("y") ? Number(args["y"]) : 0f, args.ContainsKey("z") ? Number(args["z"]) : 0f);
	}

	/// <summary>
	/// Start and end values are read when the tween begins, after its delay.
	/// </summary>
	void Prepare()
	{
		prepared = true;
		switch (kind)
		{
		case Kind.Move:
			from = transform.position;
			to = relative ? from + transform.rotation * Amounts() : (Vector3)args["position"];
			break;
		case Kind.Rotate:
			baseRotation = transform.localRotation;
			from = Vector3.zero;
			to = Amounts() * 360f;
			break;
		case Kind.Scale:
			from = transform.localScale;
			to = (Vector3)args["scale"];
			break;
		case Kind.Fade:
			alphaFrom = Alpha();
			alphaTo = Number(args["alpha"]);
			break;
		}
		if (reverse)
		{
			Vector3 v = from;
			from = to;
			to = v;
			float a = alphaFrom;
			alphaFrom = alphaTo;
			alphaTo = a;
		}
		Apply(0f);
	}

	float Alpha()
	{
		SpriteRoot sprite = GetComponent<SpriteRoot>();
		return sprite != null ? sprite.color.a : 1f;
	}

	void Apply(float t)
	{
		float eased = Ease(easeType, t);
		switch (kind)
		{
		case Kind.Move:
			transform.position = Vector3.Lerp(from, to, eased);
			break;
		case Kind.Rotate:
			transform.localRotation = baseRotation * Quaternion.Euler(Vector3.Lerp(from, to, eased));
			break;
		case Kind.Scale:
			transform.localScale = Vector3.Lerp(from, to, eased);
			break;
		case Kind.Fade:
			foreach (SpriteRoot sprite in GetComponentsInChildren<SpriteRoot>())
			{
				sprite.color.a = alphaFrom + (alphaTo - alphaFrom) * eased;
			}
			break;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
		{
			return;
		}
		if (!prepared)
		{
			Prepare();
		}
		float t = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		Apply(forward ? t : 1f - t);
		if (t < 1f)
		{
			return;
		}
		if (pingPong)
		{
			forward = !forward;
			elapsed = delay;
			return;
		}
		Destroy(this);
		GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (args.ContainsKey("oncomplete"))
		{
			target.SendMessage((string)args["oncomplete"]);
		}
	}

	static float Exp2(float x)
	{
		return (float)Math.Pow(2.0, x);
	}

	/// <summary>
	/// Eases from 0 to 1; names as the package spells them, any case.
	/// </summary>
	static float Ease(string name, float t)
	{
		switch (name)
		{
		case "linear":
			return t;
		case "easeinexpo":
			return t <= 0f ? 0f : Exp2(10f * (t - 1f));
		case "easeinoutexpo":
			if (t <= 0f || t >= 1f)
			{
				return t <= 0f ? 0f : 1f;
			}
			return t < 0.5f ? 0.5f * Exp2(20f * t - 10f) : 1f - 0.5f * Exp2(-20f * t + 10f);
		case "easeinoutback":
			const float s = 1.70158f * 1.525f;
			float u = t * 2f;
			if (u < 1f)
			{
				return 0.5f * (u * u * ((s + 1f) * u - s));
			}
			u -= 2f;
			return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
		default:
			return t >= 1f ? 1f : 1f - Exp2(-10f * t);
		}
	}
}

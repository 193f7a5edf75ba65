// Stand-in for the iTween tweening plugin: a small working replacement with only what this game
// calls. Each tween is a component on the tweened object, run by the engine's frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none, pingPong }

	enum Kind { Move, Scale, Rotate }
	static readonly string[] axes = { "x", "y", "z" };

	Kind kind;
	readonly float[] from = new float[3];
	readonly float?[] to = new float?[3];
	float time = 1f, elapsed;
	bool pingPong;
	string oncomplete;
	GameObject oncompleteTarget;

	/// <summary>Pairs of key and value.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>To a world position.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("x", position.x, "y", position.y, "z", position.z, "time", time)); }
	/// <summary>To a local scale.</summary>
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time)); }
	/// <summary>To angles in degrees.</summary>
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	public static void RotateTo(GameObject target, Vector3 angles, float time) { RotateTo(target, Hash("x", angles.x, "y", angles.y, "z", angles.z, "time", time)); }

	/// <summary>A new tween replaces one of the same kind still running on the object.</summary>
	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind)
				Destroy(old);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		Vector3 current = tween.Value;
		for (int i = 0; i < 3; i++)
		{
			tween.from[i] = current[i];
			if (args.Contains(axes[i]))
				tween.to[i] = Convert.ToSingle(args[axes[i]]);
		}
		if (args.Contains("time"))
			tween.time = Convert.ToSingle(args["time"]);
		tween.pingPong = args.Contains("looptype") && (LoopType)args["looptype"] == LoopType.pingPong;
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompleteTarget = args["oncompletetarget"] as GameObject ?? target;
	}

	Vector3 Value
	{
		get { return kind == Kind.Move ? transform.position : kind == Kind.Scale ? transform.localScale : transform.eulerAngles; }
		set
		{
			if (kind == Kind.Move)
				transform.position = value;
			else if (kind == Kind.Scale)
				transform.localScale = value;
			else
				transform.eulerAngles = value;
		}
	}

	/// <summary>Linear in frame time; the named axes end exactly on their target, the others keep their value.</summary>
	void Update()
	{
		elapsed += Time.deltaTime;
		float part = Math.Min(elapsed / time, 1f);
		Vector3 value = Value;
		for (int i = 0; i < 3; i++)
			if (to[i].HasValue)
				value[i] = part >= 1f ? to[i].Value : from[i] + (to[i].Value - from[i]) * part;
		Value = value;
		if (part < 1f)
			return;
		if (pingPong)
		{
			elapsed = 0f;
			for (int i = 0; i < 3; i++)
				if (to[i].HasValue)
				{
					float end = to[i].Value;
					to[i] = from[i];
					from[i] = end;
				}
			return;
		}
		Destroy(this);
		if (oncomplete != null)
			oncompleteTarget.SendMessage(oncomplete);
	}
}

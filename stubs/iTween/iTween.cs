// Small working replacement for the iTween tweening library: MoveBy, MoveTo along a path and
// PunchScale, each run frame by frame as a component on its object, then "oncomplete" sent by
// name. iTweenPath holds named paths of nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	enum Kind { MoveBy, MoveTo, PunchScale }

	Kind kind;
	Hashtable args;
	float begin, duration;
	bool running;
	Vector3 startPosition, startScale;
	Quaternion startRotation;
	Vector3[] path;

	public static Hashtable Hash(params object[] pairs)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveBy(GameObject target, Hashtable args) => Launch(target, args, Kind.MoveBy);
	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.MoveTo);
	public static void PunchScale(GameObject target, Hashtable args) => Launch(target, args, Kind.PunchScale);

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.duration = Number(args, "time", 1f);
		t.begin = Time.time + Number(args, "delay", 0f);
	}

	static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	float Ease(float t)
	{
		// Every easetype but easeOutElastic, including none, runs linear here, unlike iTween,
		// whose default is easeOutExpo.
		if (!(args["easetype"]?.ToString() == "easeOutElastic")) return t;
		if (t <= 0f || t >= 1f) return t;
		return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * (2 * Math.PI) / 0.3) + 1);
	}

	void Update()
	{
		if (Time.time < begin) return;
		if (!running)
		{
			running = true;
			startPosition = transform.position;
			startRotation = transform.rotation;
			startScale = transform.localScale;
			if (kind == Kind.MoveTo) path = new[] { startPosition }.Concat((Vector3[])args["path"]).ToArray();
		}
		float k = duration <= 0f ? 1f : Math.Min(1f, (Time.time - begin) / duration);
		Apply(Ease(k), k);
		if (k < 1f) return;
		Destroy(this);
		if (args["oncomplete"] is string method) gameObject.SendMessage(method);
	}

	void Apply(float e, float k)
	{
		if (kind == Kind.MoveBy)
		{
			var by = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
			transform.position = startPosition + startRotation * (by * e);
		}
		else if (kind == Kind.MoveTo)
		{
			var before = transform.position;
			transform.position = PointOnPath(e);
			if (args["orientToPath"] is bool orient && orient && (transform.position - before).sqrMagnitude > 0f)
				transform.rotation = Quaternion.LookRotation(transform.position - before);
		}
		else
		{
			var amount = args["amount"] is Vector3 a ? a : Vector3.zero;
			var wave = k >= 1f ? 0f : (float)(Math.Sin(k * Math.PI * 6) * (1 - k));
			transform.localScale = startScale + amount * wave;
		}
	}

	/// <summary>
	/// Paths are followed as straight segments by length here, unlike iTween, which curves through
	/// the nodes on a spline.
	/// </summary>
	Vector3 PointOnPath(float e)
	{
		float total = 0f;
		for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
		float at = e * total;
		for (int i = 1; i < path.Length; i++)
		{
			float len = Vector3.Distance(path[i - 1], path[i]);
			if (at <= len && len > 0f) return Vector3.Lerp(path[i - 1], path[i], at / len);
			at -= len;
		}
		return path[path.Length - 1];
	}
}

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	/// <summary>The nodes of the scene's path with that name, or null.</summary>
	public static Vector3[] GetPath(string requestedName) =>
		Host.objects.Where(o => o.inScene).SelectMany(o => o.components.OfType<iTweenPath>())
			.FirstOrDefault(p => p.pathName == requestedName)?.nodes.ToArray();
}

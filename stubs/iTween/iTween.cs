// Stand-in for the iTween plug-in: MoveTo, ScaleTo and RotateTo move a transform's position,
// scale or angles to the axes given ("x", "y", "z" or "position"; "islocal") over "time" with
// the named "easeType", axes not given staying; PunchScale shakes the scale and returns it; Stop
// ends an object's tweens. A new tween of the same kind replaces the running one. A tween reads
// its start, and the axes not given, on its first tick. Only the members the scripts use.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		easeInQuad,
		easeOutQuad,
		easeInCirc,
		easeInBack,
		easeOutBack,
		easeOutBounce,
		easeOutExpo,
		linear
	}

	/// <summary>Keys are matched whatever their case, as "isLocal" and "islocal" both appear.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Start(target, "move", args);

	public static void ScaleTo(GameObject target, Hashtable args) => Start(target, "scale", args);

	public static void RotateTo(GameObject target, Hashtable args) => Start(target, "rotate", args);

	public static void PunchScale(GameObject target, Hashtable args) => Start(target, "punch", args);

	public static void Stop(GameObject target) => Engine.tweens.RemoveAll(t => t is Motion m && m.target == target);

	static void Start(GameObject target, string kind, Hashtable args)
	{
		Engine.tweens.RemoveAll(t => t is Motion m && m.target == target && m.kind == kind);
		Engine.tweens.Add(new Motion(target, kind, args));
	}

	class Motion : Tween
	{
		internal readonly string kind;
		readonly Transform transform;
		readonly bool local;
		readonly Hashtable args;
		Vector3 from;
		Vector3 to;
		bool started;
		readonly float duration;
		readonly string ease;
		float elapsed;

		public Motion(GameObject target, string kind, Hashtable args)
		{
			this.target = target;
			this.kind = kind;
			transform = target.transform;
			this.args = args;
			local = args["islocal"] is bool b && b || kind != "move";
			duration = args["time"] == null ? 1 : Convert.ToSingle(args["time"]);
			ease = args["easetype"]?.ToString() ?? (kind == "punch" ? "linear" : "easeOutExpo");
		}

		static float Axis(Hashtable args, string axis, float current) => args[axis] == null ? current : Convert.ToSingle(args[axis]);

		Vector3 Get() => kind == "move" ? (local ? transform.localPosition : transform.position) : kind == "rotate" ? transform.localEulerAngles : transform.localScale;

		void Set(Vector3 value)
		{
			if (kind == "move" && local)
			{
				transform.localPosition = value;
			}
			else if (kind == "move")
			{
				transform.position = value;
			}
			else if (kind == "rotate")
			{
				transform.localEulerAngles = value;
			}
			else
			{
				transform.localScale = value;
			}
		}

		internal override bool Tick(float dt)
		{
			if (!started)
			{
				started = true;
				from = Get();
				Vector3 start = kind == "punch" ? Vector3.zero : from;
				to = args["position"] is Vector3 p ? p : new Vector3(Axis(args, "x", start.x), Axis(args, "y", start.y), Axis(args, "z", start.z));
			}
			elapsed += dt;
			float t = Math.Min(1, elapsed / duration);
			if (kind == "punch")
			{
				// "x", "y" and "z" are the amounts added at the punch's height, easing away to none.
				float swing = (float)(Math.Sin(t * Math.PI * 4) * (1 - t));
				Set(from + to * swing);
				if (t >= 1)
				{
					Set(from);
				}
			}
			else
			{
				Set(from + (to - from) * Engine.Ease(ease, t));
			}
			return t >= 1;
		}
	}
}

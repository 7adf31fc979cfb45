// Stand-in for the HOTween plug-in (Holoville.HOTween): HOTween.To tweens a colour or number
// property of its target over the duration, on the engine stand-in's player loop. Only the
// members the scripts use.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// Holds only three of HOTween's ease types.
	/// </summary>
	public enum EaseType
	{
		Linear,
		EaseInQuad,
		EaseOutQuad
	}

	public class TweenParms
	{
		internal readonly List<(string name, object value)> properties = new List<(string, object)>();
		internal EaseType ease = EaseType.EaseOutQuad;

		public TweenParms Prop(string name, object value)
		{
			properties.Add((name, value));
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			return this;
		}
	}

	public static class HOTween
	{
		/// <summary>
		/// Returns nothing in this stub, unlike HOTween, whose To returns the Tweener it creates;
		/// each named property gets its own tween, played on the engine's player loop.
		/// </summary>
		public static void To(object target, float duration, TweenParms parms)
		{
			foreach ((string name, object value) in parms.properties)
			{
				PropertyTween tween = new PropertyTween(target, target.GetType().GetProperty(name), value, duration, parms.ease.ToString());
				Engine.tweens.RemoveAll(t => t is PropertyTween p && p.Same(tween));
				Engine.tweens.Add(tween);
			}
		}

		class PropertyTween : Tween
		{
			readonly object owner;
			readonly PropertyInfo property;
			readonly object from;
			readonly object to;
			readonly float duration;
			readonly string ease;
			float elapsed;

			public PropertyTween(object owner, PropertyInfo property, object to, float duration, string ease)
			{
				this.owner = owner;
				this.property = property;
				this.to = to;
				this.duration = duration;
				this.ease = ease;
				from = property.GetValue(owner);
				target = (Object)owner;
			}

			public bool Same(PropertyTween other) => owner == other.owner && property == other.property;

			internal override bool Tick(float dt)
			{
				elapsed += dt;
				float t = duration <= 0 ? 1 : Engine.Ease(ease, System.Math.Min(1, elapsed / duration));
				if (from is Color a && to is Color b)
				{
					property.SetValue(owner, new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));
				}
				else
				{
					float f = System.Convert.ToSingle(from);
					property.SetValue(owner, f + (System.Convert.ToSingle(to) - f) * t);
				}
				return elapsed >= duration;
			}
		}
	}
}

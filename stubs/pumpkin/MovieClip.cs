// Stand-in for the uniSWF plug-in (pumpkin.display): a movie clip that goes to a frame label; the
// clip art is a blank placeholder, so a child asked for by name is a blank clip of that name.
// Only the members the code uses.
using System.Collections.Generic;
using UnityEngine;

namespace pumpkin.display
{
	public class MovieClip
	{
		readonly Dictionary<string, MovieClip> children = new Dictionary<string, MovieClip>();

		/// <summary>The frame label last gone to.</summary>
		public string currentLabel { get; private set; }

		public T getChildByName<T>(string name) where T : MovieClip, new()
		{
			if (!children.TryGetValue(name, out MovieClip child))
			{
				children[name] = child = new T();
			}
			return (T)child;
		}

		public void gotoAndStop(string label) => currentLabel = label;
	}

	public class MovieClipBehaviour : MonoBehaviour
	{
		public MovieClip movieClip = new MovieClip();
	}
}

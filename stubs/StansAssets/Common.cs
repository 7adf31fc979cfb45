// Stand-in for the shared part of Stan's Assets plug-ins (SA.Common): the singleton base and the
// result of a call. Only the members the scripts use.
using UnityEngine;

namespace SA.Common.Pattern
{
	/// <summary>One object of type T, made on first use and kept across scenes.</summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}
	}
}

namespace SA.Common.Models
{
	public class Result
	{
		public bool IsSucceeded { get; }

		public Result(bool succeeded)
		{
			IsSucceeded = succeeded;
		}
	}
}

// Stand-in for Unity's UnityEngine, which no registry serves: only the members the listeners use.
using System;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;

		public override string ToString()
		{
			return name;
		}
	}

	public class MonoBehaviour
	{
		public GameObject gameObject;

		// Unity's log: here, a line on standard output.
		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}
}

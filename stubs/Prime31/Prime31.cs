// Stand-in for the plug-in helpers: the MonoBehaviourGUI base class and Utils.logObject; the P31
// namespace is imported by the game but nothing in it is used.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			if (obj is IEnumerable && !(obj is string))
			{
				List<string> parts = new List<string>();
				foreach (object item in (IEnumerable)obj)
					parts.Add(item == null ? "null" : item.ToString());
				Debug.Log("[" + string.Join(", ", parts) + "]");
			}
			else
			{
				Debug.Log(obj == null ? "null" : obj.ToString());
			}
		}
	}
}

namespace P31
{
}

// Stands in for the Facebook SDK's FBComponentFactory: finds or adds a component on the one game
// object the SDK keeps across scenes.
using UnityEngine;

namespace Facebook
{
	public static class FBComponentFactory
	{
		static GameObject facebookGameObject;

		public static T GetComponent<T>() where T : MonoBehaviour
		{
			if (facebookGameObject == null)
			{
				facebookGameObject = new GameObject("FacebookObject");
				Object.DontDestroyOnLoad(facebookGameObject);
			}
			T component = facebookGameObject.GetComponent<T>();
			if (component == null)
				component = facebookGameObject.AddComponent<T>();
			return component;
		}

		public static void ResetStandIn()
		{
			facebookGameObject = null;
		}
	}
}

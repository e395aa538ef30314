// Stand-in for the analytics component: Analytics.gua records and logs each event hit.
using System.Collections.Generic;
using UnityEngine;

public class Analytics : MonoBehaviour
{
	public class Hit
	{
		public string Category;
		public string Action;
		public string Label;
		public long Value;
	}

	public class Tracker
	{
		public void sendEventHit(string category, string action, string label, long value)
		{
			Hit hit = new Hit();
			hit.Category = category;
			hit.Action = action;
			hit.Label = label;
			hit.Value = value;
			Hits.Add(hit);
			Debug.Log("analytics event: " + category + " / " + action + " / " + label + " / " + value);
		}
	}

	// The component in the scene, if any.
	public static Analytics Instance;
	public static readonly Tracker gua = new Tracker();

	// Host: every hit sent, in order.
	public static readonly List<Hit> Hits = new List<Hit>();

	void Awake()
	{
		Instance = this;
	}

	public static void ResetStandIn()
	{
		Instance = null;
		Hits.Clear();
	}
}

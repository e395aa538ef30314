// Stand-in for the AutoFade script: fades the screen out to a colour, loads a level, fades it
// back in; one fade at a time.
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	static AutoFade current;

	string levelName;
	float fadeOutTime, fadeInTime, elapsed;
	bool loaded;
	// The overlay colour; its alpha is how far the screen is faded.
	Color color;

	public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color)
	{
		if (current) {
			return;
		}
		GameObject go = new GameObject("AutoFade");
		DontDestroyOnLoad(go);
		current = go.AddComponent<AutoFade>();
		current.levelName = levelName;
		current.fadeOutTime = fadeOutTime;
		current.fadeInTime = fadeInTime;
		current.color = color;
		current.color.a = 0;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (!loaded) {
			color.a = fadeOutTime > 0 ? Mathf.Clamp01(elapsed / fadeOutTime) : 1;
			if (elapsed >= fadeOutTime) {
				loaded = true;
				elapsed = 0;
				Application.LoadLevel(levelName);
			}
			return;
		}
		color.a = fadeInTime > 0 ? 1 - Mathf.Clamp01(elapsed / fadeInTime) : 0;
		if (elapsed >= fadeInTime) {
			current = null;
			Destroy(gameObject);
		}
	}

	public static void ResetStandIn()
	{
		current = null;
	}
}

// Stand-in for the iTween tweening script: a component on the tweened object that changes its
// position, scale, rotation, colour or a value over time (linear, or easing out as iTween's default
// easeOutExpo when no easetype is given), then sends oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Scale, Rotate, RotateBy, Color, Value }

	Kind kind;
	bool isLocal;
	LoopType loopType;
	float time, delay, waited, elapsed;
	bool started, stopped, valueIsInt, easeOut, from;
	// x, y, z, w (w is alpha for colours); only the axes in mask are changed.
	float[] start = new float[4], end = new float[4], target = new float[4];
	bool[] mask = new bool[4];
	Vector3 rotated;
	string onComplete, onUpdate;
	GameObject onCompleteTarget, onUpdateTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy, false); }
	/// <summary>
	/// Only the object's own sprite, text mesh, GUI texture or renderer is faded, whereas iTween's
	/// FadeTo and ColorTo also change its children unless includechildren is false.
	/// </summary>
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, false); }
	public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, true); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, false); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, false); }

	// Stops every running tween.
	public static void Stop()
	{
		foreach (iTween tween in FindObjectsOfType<iTween>()) {
			tween.Kill();
		}
	}

	// Stops the tweens on one object.
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.Kill();
		}
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.Setup(args, kind, from);
	}

	void Setup(Hashtable rawArgs, Kind kind, bool from)
	{
		// Keys are read in any case: the callers write oncomplete, onComplete, isLocal, loopType.
		Hashtable args = new Hashtable();
		foreach (DictionaryEntry entry in rawArgs) {
			args[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		}
		this.kind = kind;
		this.from = from;
		// A speed key is ignored, so such a tween runs for the default second, whereas iTween
		// derives the duration from speed when it is given.
		time = args.ContainsKey("time") ? ToFloat(args["time"]) : 1f;
		delay = args.ContainsKey("delay") ? ToFloat(args["delay"]) : 0f;
		isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		// Any easetype, whatever its value, makes the tween linear, whereas iTween applies the
		// named curve.
		easeOut = !args.ContainsKey("easetype");
		if (args.ContainsKey("looptype")) {
			string loop = args["looptype"].ToString().ToLowerInvariant();
			loopType = loop == "loop" ? LoopType.loop : loop == "pingpong" ? LoopType.pingPong : LoopType.none;
		}
		onComplete = args["oncomplete"] as string;
		onCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		onUpdate = args["onupdate"] as string;
		onUpdateTarget = args.ContainsKey("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;

		if (kind == Kind.Color) {
			if (args.ContainsKey("color")) {
				Color color = (Color)args["color"];
				target = new float[] { color.r, color.g, color.b, color.a };
				mask = new bool[] { true, true, true, true };
			} else {
				object alpha = args.ContainsKey("a") ? args["a"] : args["alpha"];
				target[3] = ToFloat(alpha);
				mask[3] = true;
			}
		} else if (kind == Kind.Value) {
			// Only numeric from and to values are read, whereas iTween's ValueTo also tweens
			// vectors, colours and rects.
			valueIsInt = args["from"] is int && args["to"] is int;
			start[0] = ToFloat(args["from"]);
			end[0] = ToFloat(args["to"]);
			mask[0] = true;
		} else {
			// Only the x, y and z keys set targets, so a position, path or rotation key that
			// iTween reads is ignored here.
			string[] axes = { "x", "y", "z" };
			for (int i = 0; i < 3; i++) {
				if (args.ContainsKey(axes[i])) {
					target[i] = ToFloat(args[axes[i]]);
					mask[i] = true;
				}
			}
		}

		if (from) {
			// A From tween jumps to the given values now and goes back to the present ones.
			float[] now = Read();
			if (now != null) {
				for (int i = 0; i < 4; i++) {
					start[i] = mask[i] ? target[i] : now[i];
					end[i] = now[i];
				}
				Write(start);
			}
			started = true;
		} else if (delay <= 0) {
			Begin();
		}
		if (started && delay <= 0) {
			Step();
		}
	}

	// A tween begun at the call takes its start values again on its first frame, as the caller may
	// have changed them after the call.
	void Start()
	{
		if (started && !from && delay <= 0) {
			Begin();
		}
	}

	void Update()
	{
		if (stopped) {
			return;
		}
		if (waited < delay) {
			waited += Time.deltaTime;
			if (waited < delay) {
				return;
			}
			elapsed = waited - delay;
			if (!started) {
				Begin();
			}
		} else {
			elapsed += Time.deltaTime;
		}
		Step();
	}

	// Takes the start values when the tween begins (after its delay).
	void Begin()
	{
		started = true;
		if (kind == Kind.Value || kind == Kind.RotateBy) {
			return;
		}
		float[] now = Read();
		if (now == null) {
			return;
		}
		for (int i = 0; i < 4; i++) {
			start[i] = now[i];
			end[i] = now[i];
			if (mask[i]) {
				end[i] = target[i];
				if (kind == Kind.Rotate) {
					// Rotations take the shorter way round.
					float delta = (target[i] - now[i]) % 360f;
					if (delta > 180f) { delta -= 360f; }
					if (delta < -180f) { delta += 360f; }
					end[i] = now[i] + delta;
				}
			}
		}
	}

	void Step()
	{
		float percent = time > 0 ? elapsed / time : 1f;
		if (percent > 1f) {
			percent = 1f;
		}
		Apply(percent);
		if (percent < 1f) {
			return;
		}
		if (loopType == LoopType.none) {
			Kill();
			if (onComplete != null && onCompleteTarget) {
				// The message goes without an argument, and an oncompleteparams value, which
				// iTween would pass along, is ignored.
				onCompleteTarget.SendMessage(onComplete);
			}
			return;
		}
		elapsed = time > 0 ? elapsed - time : 0;
		if (loopType == LoopType.pingPong) {
			float[] swap = start;
			start = end;
			end = swap;
		} else if (kind == Kind.RotateBy) {
			rotated = Vector3.zero;
		}
	}

	void Apply(float percent)
	{
		if (easeOut && percent < 1f) {
			percent = 1f - Mathf.Pow(2f, -10f * percent);
		}
		if (kind == Kind.RotateBy) {
			Vector3 total = new Vector3(target[0], target[1], target[2]) * 360f * percent;
			transform.Rotate(total - rotated);
			rotated = total;
			return;
		}
		float[] values = Read();
		if (values == null) {
			return;
		}
		for (int i = 0; i < 4; i++) {
			if (mask[i]) {
				values[i] = percent >= 1f ? end[i] : start[i] + (end[i] - start[i]) * percent;
			}
		}
		Write(values);
		if (kind == Kind.Value && onUpdate != null && onUpdateTarget) {
			if (valueIsInt) {
				onUpdateTarget.SendMessage(onUpdate, (int)Math.Round(values[0]));
			} else {
				onUpdateTarget.SendMessage(onUpdate, values[0]);
			}
		}
	}

	// The present values of what this tween changes, or null when the object has nothing to fade.
	float[] Read()
	{
		switch (kind) {
		case Kind.Move:
			return FromVector(isLocal ? transform.localPosition : transform.position);
		case Kind.Scale:
			return FromVector(transform.localScale);
		case Kind.Rotate:
			return FromVector(transform.eulerAngles);
		case Kind.Color:
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			TextMesh textMesh = GetComponent<TextMesh>();
			Color color;
			if (sprite) {
				color = sprite.color;
			} else if (textMesh) {
				color = textMesh.color;
			} else if (guiTexture) {
				color = guiTexture.color;
			} else if (renderer) {
				color = renderer.material.color;
			} else {
				return null;
			}
			return new float[] { color.r, color.g, color.b, color.a };
		default:
			return new float[] { start[0], 0, 0, 0 };
		}
	}

	void Write(float[] values)
	{
		Vector3 vector = new Vector3(values[0], values[1], values[2]);
		switch (kind) {
		case Kind.Move:
			if (isLocal) {
				transform.localPosition = vector;
			} else {
				transform.position = vector;
			}
			break;
		case Kind.Scale:
			transform.localScale = vector;
			break;
		case Kind.Rotate:
			transform.eulerAngles = vector;
			break;
		case Kind.Color:
			Color color = new Color(values[0], values[1], values[2], values[3]);
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			TextMesh textMesh = GetComponent<TextMesh>();
			if (sprite) {
				sprite.color = color;
			} else if (textMesh) {
				textMesh.color = color;
			} else if (guiTexture) {
				guiTexture.color = color;
			} else if (renderer) {
				renderer.material.color = color;
			}
			break;
		}
	}

	void Kill()
	{
		if (stopped) {
			return;
		}
		stopped = true;
		Destroy(this);
	}

	static float[] FromVector(Vector3 vector)
	{
		return new float[] { vector.x, vector.y, vector.z, 0 };
	}

	static float ToFloat(object value)
	{
		return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
	}
}

/*
 * Turns a Vector3's text form, e.g. "(1.0, 2.0, 3.0)", back into the Vector3.
 */
using UnityEngine;
using System.Globalization;

public class MironoUtils {

	public static Vector3 getVector3(string vectorText){
		string[] parts = vectorText.Trim().TrimStart('(').TrimEnd(')').Split(',');
		return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture),
		                   float.Parse(parts[1], CultureInfo.InvariantCulture),
		                   float.Parse(parts[2], CultureInfo.InvariantCulture));
	}
}

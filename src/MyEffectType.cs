/*
 * Enum with two serializable values, type1 and type2, stored as 0 and 1.
 */
using System;

[Serializable]
public enum MyEffectType
{
	type1 = 0,
	type2 = 1
}

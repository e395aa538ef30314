// Test helpers: a clean engine, clean stand-ins and clean game statics before each test.
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest()
	{
		Host.Echo = false;
		Host.Reset();
		ResetGameStatics();
	}

	// The game keeps its state in statics, as Unity scripts do: put each back to its first value.
	static void ResetGameStatics()
	{
		foreach (Type t in typeof(PlyerMStright).Assembly.GetTypes())
		{
			if (t.Namespace != null || t.IsGenericTypeDefinition || t.Name.StartsWith("<") || t == typeof(Host)) continue;
			if (t.GetCustomAttribute<System.Runtime.CompilerServices.CompilerGeneratedAttribute>() != null) continue;
			FieldInfo[] all = t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			FieldInfo[] fields = all.Where(f => !f.IsLiteral).ToArray();
			// Stand-ins with read-only statics reset themselves in Host.Reset.
			if (fields.Length == 0 || fields.Any(f => f.IsInitOnly)) continue;
			foreach (FieldInfo f in fields) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null) Rerun(t.TypeInitializer);
		}
	}

	// Reflection's Invoke does not run a type initializer twice; a call from emitted code does.
	static void Rerun(ConstructorInfo init)
	{
		DynamicMethod m = new DynamicMethod("rerun", typeof(void), Type.EmptyTypes, init.DeclaringType.Module, true);
		ILGenerator il = m.GetILGenerator();
		il.Emit(OpCodes.Call, init);
		il.Emit(OpCodes.Ret);
		((Action)m.CreateDelegate(typeof(Action)))();
	}
}

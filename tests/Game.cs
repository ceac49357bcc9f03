using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A run of the game through the start's commands, as a player types them.
public class Game
{
	readonly StringWriter output = new StringWriter();
	readonly Host host;

	// A fresh start of the game, as a new process would have: its statics back to their first values.
	public Game(params string[] commands)
	{
		foreach (Type type in typeof(GUI_Controller).Assembly.GetTypes())
		{
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly && !type.IsGenericTypeDefinition)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (type.TypeInitializer != null && !type.IsGenericTypeDefinition)
				type.TypeInitializer.Invoke(null, null);
		}
		host = new Host(output);
		Run(commands);
	}

	// What the commands printed.
	public string Run(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string c in commands)
			host.Command(c);
		return output.ToString().Substring(start);
	}

	public static GameObject Find(string name)
	{
		return Engine.scene.Find(o => o.name == name);
	}
}

using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the game's scenes as Unity would, from commands read one a line: load N, wait SECONDS,
/// hold KEY, release KEY, click X Y, send OBJECT METHOD [ARG], show OBJECT.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Run("load 0");
		for (string line; (line = Console.ReadLine()) != null; )
			Run(line);
	}

	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string rest = string.Join(" ", words.Skip(1));
		try
		{
			switch (words[0])
			{
				case "load":
					Application.LoadLevel(int.Parse(rest));
					Host.Frame();
					break;
				case "wait":
					Host.Run(float.Parse(rest, CultureInfo.InvariantCulture));
					break;
				case "hold":
					Host.Hold(rest);
					break;
				case "release":
					Host.Release(rest);
					break;
				case "click":
					// The click's frame, then one more so that the screen shows what it did.
					Host.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
					Host.Frame();
					Host.Frame();
					Console.WriteLine("screen: " + string.Join(" | ", Host.Boxes).Replace("\n", " "));
					break;
				case "send":
					if (words.Length > 3)
						Find(words[1]).SendMessage(words[2], Argument(string.Join(" ", words.Skip(3))));
					else
						Find(words[1]).SendMessage(words[2]);
					break;
				case "show":
					Console.WriteLine(Show(Find(rest)));
					break;
				default:
					Console.WriteLine("error: unknown command " + words[0]);
					break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + e.Message);
		}
	}

	public static GameObject Find(string name)
	{
		GameObject found = Host.Objects.FirstOrDefault(o => o.name == name);
		if (found == null)
			throw new ArgumentException("no object " + name);
		return found;
	}

	// An object's name, else a number, else the text.
	static object Argument(string text)
	{
		float number;
		GameObject named = Host.Objects.FirstOrDefault(o => o.name == text);
		if (named != null)
			return named;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			return number;
		return text;
	}

	public static string Clip(Animation animation)
	{
		foreach (AnimationState state in animation)
			if (animation.IsPlaying(state.name))
				return state.name;
		return "none";
	}

	public static string Show(GameObject shown)
	{
		string line = shown.name + " active=" + shown.activeInHierarchy + " position=" + shown.transform.position + " rotation=" + shown.transform.eulerAngles;
		Animation animation = shown.GetComponent<Animation>();
		if (animation)
			line += " clip=" + Clip(animation);
		Animator animator = shown.GetComponent<Animator>();
		if (animator)
			foreach (AnimatorControllerParameter parameter in animator.parameters)
				line += " Animator." + parameter.name + "=" + (parameter.type == AnimatorControllerParameterType.Bool ? animator.GetBool(parameter.name).ToString() : Number(animator.GetFloat(parameter.name)));
		foreach (MonoBehaviour script in shown.GetComponents<MonoBehaviour>())
			foreach (FieldInfo field in script.GetType().GetFields())
				if (field.FieldType == typeof(bool) || field.FieldType == typeof(int) || field.FieldType == typeof(float) || field.FieldType == typeof(string))
					line += " " + script.GetType().Name + "." + field.Name + "=" + (field.FieldType == typeof(float) ? Number((float)field.GetValue(script)) : field.GetValue(script));
		return line;
	}

	static string Number(float value)
	{
		return value.ToString("0.###", CultureInfo.InvariantCulture);
	}
}

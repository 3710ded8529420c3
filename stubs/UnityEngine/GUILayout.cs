// Stand-in for the game engine's immediate-mode GUILayout and the script attributes: the labels
// and buttons OnGUI draws are recorded for the start's "show", and a button the start clicks
// returns true once.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUILayout
	{
		static List<string> drawing = new List<string>();
		static readonly List<string> clicks = new List<string>();
		internal static List<string> shown = new List<string>();

		public static void Label(string text)
		{
			drawing.Add("label " + text);
		}

		public static bool Button(string text)
		{
			drawing.Add("button " + text);
			return clicks.Remove(text);
		}

		public static void BeginHorizontal()
		{
		}

		public static void EndHorizontal()
		{
		}

		internal static bool Click(string text)
		{
			if (!shown.Contains("button " + text))
			{
				return false;
			}
			clicks.Add(text);
			return true;
		}

		internal static void BeginPass()
		{
			drawing = new List<string>();
		}

		internal static void EndPass()
		{
			shown = drawing;
			clicks.Clear();
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}

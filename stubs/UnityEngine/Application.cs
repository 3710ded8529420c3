// Stand-in for the game engine's Application, Resources and TextAsset: scene loading by name,
// URLs printed as "url ADDRESS", quitting, and the prefabs the start registers by path.
namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName
		{
			get { return Engine.loadedLevelName; }
		}

		public static int loadedLevel
		{
			get { return Engine.loadedLevel; }
		}

		/// <summary>
		/// A phone build: never the editor.
		/// </summary>
		public static bool isEditor
		{
			get { return false; }
		}

		/// <summary>
		/// The scene loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}

		public static void OpenURL(string url)
		{
			Engine.Print("url " + url);
		}

		/// <summary>
		/// The start ends the run after the current frame.
		/// </summary>
		public static void Quit()
		{
			Engine.quitRequested = true;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The prefab registered under the path, or null.
		/// </summary>
		public static Object Load(string path)
		{
			System.Func<GameObject> build = Engine.FindPrefab(path);
			return build == null ? null : new Prefab(path, build);
		}
	}

	internal sealed class Prefab : Object
	{
		readonly System.Func<GameObject> build;

		internal Prefab(string path, System.Func<GameObject> build)
		{
			name = path.Substring(path.LastIndexOf('/') + 1);
			this.build = build;
		}

		/// <summary>
		/// A fresh copy named NAME(Clone), awoken once whole.
		/// </summary>
		internal GameObject Instantiate()
		{
			return Engine.Build(() =>
			{
				GameObject go = build();
				go.name += "(Clone)";
				return go;
			});
		}
	}

	public class TextAsset : Object
	{
		readonly string content;

		internal TextAsset(string content)
		{
			this.content = content;
		}

		public string text
		{
			get { return content; }
		}
	}
}

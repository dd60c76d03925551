// Stand-in for the Unity engine's UnityEngine.SceneManagement: a scene load takes effect at the end of
// the frame; the scene's objects go, those kept with DontDestroyOnLoad stay, and the host builds the
// named scene.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		/// <summary>The host's side: builds the objects of the named scene.</summary>
		public static Action<string> Builder;
		internal static string active, pending;

		public static Scene GetActiveScene () => new Scene { name = active };

		public static void LoadScene (string sceneName) => pending = sceneName;

		internal static void Load ()
		{
			if (pending == null)
				return;
			foreach (GameObject o in Engine.objects.Where (o => !o.kept).ToList ())
				o.Remove ();
			active = pending;
			pending = null;
			Builder (active);
		}
	}
}

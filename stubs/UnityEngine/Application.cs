// Stand-in for Unity's engine, not the engine: plays the editor's Play mode.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsEditor,
		LinuxEditor,
	}

	public static class Application
	{
		public static bool isEditor
		{
			get { return true; }
		}

		/// <summary>
		/// The editor of the system this runs on.
		/// </summary>
		public static RuntimePlatform platform
		{
			get
			{
				if ( System.OperatingSystem.IsMacOS() )
				{
					return RuntimePlatform.OSXEditor;
				}

				return System.OperatingSystem.IsWindows() ? RuntimePlatform.WindowsEditor : RuntimePlatform.LinuxEditor;
			}
		}

		/// <summary>
		/// Sends OnApplicationQuit to the components of every GameObject, as when the player quits;
		/// then the GameObjects are gone.
		/// </summary>
		public static void Quit()
		{
			foreach ( GameObject tGameObject in GameObject.itsGameObjects )
			{
				foreach ( MonoBehaviour tComponent in tGameObject.RefComponents() )
				{
					GameObject.SendMessage( tComponent, "OnApplicationQuit" );
				}
			}

			GameObject.itsGameObjects.Clear();
		}
	}
}

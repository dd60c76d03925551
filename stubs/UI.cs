// Stand-in for the Unity engine's UI parts (UnityEngine.UI, on UnityEngine.EventSystems' UIBehaviour):
// they hold their state and draw nothing.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : EventSystems.UIBehaviour
	{
		public string text = "";
	}

	public class Image : EventSystems.UIBehaviour
	{
	}

	public class Button : EventSystems.UIBehaviour
	{
	}
}

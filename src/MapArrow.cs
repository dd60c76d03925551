using UnityEngine;

/// <summary>
/// Add to a child game object to an outer map (typically an image of a maps arrow direction)
/// </summary>
[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour {

	private RectTransform _arrowRect;
	/// <summary>
	/// Gets the rect transform
	/// </summary>
	/// <value>The rect transform</value>
	public RectTransform ArrowRect
	{
		get {
			// The lookup is done lazily. An error is logged if the RectTransform is missing, and
			// null is returned.
			if (!this._arrowRect)
			{
				_arrowRect = GetComponent<RectTransform>();
				if (!this._arrowRect)
				{
					Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
				}
			}
			return _arrowRect;
		}
	}

	/// <summary>
	/// Rotate image
	/// </summary>
	/// <param name="quat">rotation</param>
	public void rotate(Quaternion quat)
	{
		// This sets the world rotation, so any rotation on the parent is overridden.
		ArrowRect.rotation = quat;
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Add to an Inner Map gameobject (a square image) to use as a mini map.
/// </summary>
[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(Image))]
public class InnerMap : MonoBehaviour {

	private RectTransform _innerMapRect;
	/// <summary>
	/// Gets the rect transform.
	/// </summary>
	/// <value>The rect transform.</value>
	public RectTransform InnerMapRect {
		get {
			// The RectTransform is looked up once and then cached.
			if (!_innerMapRect)
			{
				this._innerMapRect = GetComponent<RectTransform>();
			}
			return _innerMapRect;
		}
	}

	/// <summary>
	/// Gets the map radius.
	/// </summary>
	/// <returns>The map radius.</returns>
	public float getMapRadius()
	{
		Vector3[] corners = new Vector3[4];
		// The radius is the smaller half-extent of the rect, taken from the bottom-left local
		// corner, so it assumes a centred pivot. For example, a 200×150 rect gives 75.
		InnerMapRect.GetLocalCorners(corners);
		float mapRadius;
		if (Mathf.Abs(corners[0].x) < Mathf.Abs(corners[0].y))
			mapRadius = Mathf.Abs(corners[0].x);
		else
			mapRadius = Mathf.Abs(corners[0].y);
		return mapRadius;
	}

}

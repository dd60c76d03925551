/*
 * Checks small helpers on their own objects: the timed removal in Destroyit, the radius from
 * InnerMap and the rotation set by MapArrow.
 */
using System;
using UnityEngine;
using Xunit;

public class OtherTests : Play
{
	[Fact]
	public void DestroyitRemovesItsObjectThreeSecondsAfterItStarts ()
	{
		Start ();
		new GameObject ("Smoke").AddComponent<Destroyit> ();
		// The object survives 2.9 s and is gone by 3.1 s.
		Run ("wait 2.9");
		Assert.NotNull (Obj ("Smoke"));
		Run ("wait 0.2");
		Assert.Null (Obj ("Smoke"));
	}

	[Fact]
	public void MiniMapRadiusIsTheSmallerHalfSideAndTheArrowTakesItsRotation ()
	{
		Start ();
		GameObject map = new GameObject ("Map");
		map.AddComponent<RectTransform> ().sizeDelta = new Vector2 (200, 150);
		// The radius is half the smaller side: min(200, 150) / 2 = 75.
		Assert.Equal (75, map.AddComponent<InnerMap> ().getMapRadius ());
		GameObject arrow = new GameObject ("MapArrow");
		arrow.AddComponent<RectTransform> ();
		arrow.AddComponent<MapArrow> ().rotate (Quaternion.Euler (0, 0, 90));
		Assert.Equal (Quaternion.Euler (0, 0, 90), arrow.transform.rotation);
		// Without a RectTransform, rotate logs the error and then throws.
		Assert.Throws<NullReferenceException> (() => new GameObject ("NoRect").AddComponent<MapArrow> ().rotate (Quaternion.identity));
		Assert.Contains ("RectTransform not found", Log.ToString ());
	}
}

// Stand-ins for three outside parts that are not rebuilt:
// - CameraMotionBlur, an image effect (a renderer's job): a plain behaviour whose enabled flag is the effect.
// - GameAnalytics, an analytics service: it logs each event.
// - RCC_Settings, the settings of the car-controller package: its two steering flags.
namespace UnityStandardAssets.ImageEffects
{
	public class CameraMotionBlur : UnityEngine.MonoBehaviour
	{
	}
}

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent (string eventName) => UnityEngine.Debug.Log ("analytics: " + eventName);
	}
}

public class RCC_Settings
{
	public static RCC_Settings Instance = new RCC_Settings ();
	public bool useAccelerometerForSteering, useSteeringWheelForSteering;
}

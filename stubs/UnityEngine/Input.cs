/** Stand-in for the Unity engine: time, the screen, touches and the mouse **/
namespace UnityEngine
{
	/** Follows timeScale: 30 frames a second at timeScale 1 **/
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time => (float)Engine.clock;
	}

	/** Waits in scaled time **/
	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Screen
	{
		public static int width => 1024;
		public static int height => 768;
	}

	public enum iPhoneTouchPhase { Began }

	public struct iPhoneTouch
	{
		public Vector2 position;
		public iPhoneTouchPhase phase;
	}

	/** The touches that began this frame **/
	public static class iPhoneInput
	{
		public static iPhoneTouch[] touches => Engine.touches;
	}

	/** A touch is also the click of the mouse **/
	public static class Input
	{
		public static Vector3 mousePosition => Engine.touches.Length > 0 ? Engine.touches[0].position : new Vector2();

		public static bool GetMouseButtonDown(int button) => button == 0 && Engine.touches.Length > 0;
	}
}

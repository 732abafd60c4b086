// Plain stand-in for Unity's Screen, Resolution and SystemInfo, written for this project: a 1280x720 screen.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString () { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen;
		public static bool showCursor = true;
		public static bool lockCursor;
		public static float dpi = 96f;
		public static Resolution[] resolutions = {
			new Resolution { width = 800, height = 600, refreshRate = 60 },
			new Resolution { width = 1024, height = 768, refreshRate = 60 },
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1366, height = 768, refreshRate = 60 },
			new Resolution { width = 1600, height = 900, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 },
		};
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static void SetResolution (int w, int h, bool full) { SetResolution (w, h, full, 0); }
		/// <summary>
		/// The refresh rate is ignored and the size changes at once, whereas Unity applies a
		/// resolution change only after the current frame ends.
		/// </summary>
		public static void SetResolution (int w, int h, bool full, int preferredRefreshRate)
		{
			width = w; height = h; fullScreen = full;
		}
	}

	public static class SystemInfo
	{
		public static int systemMemorySize = 8192;
		public static int graphicsMemorySize = 2048;
		public static int processorCount = 4;
		public static string operatingSystem = "Stand-in OS";
		public static string deviceUniqueIdentifier = "stand-in-device";
	}
}

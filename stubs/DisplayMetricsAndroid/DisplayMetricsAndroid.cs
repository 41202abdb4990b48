// Stand-in for the DisplayMetricsAndroid plugin (Android display metrics): pixel size and dots per inch
// taken from the engine's Screen.
using UnityEngine;

public static class DisplayMetricsAndroid
{
    public static int WidthPixels { get { return Screen.width; } }
    public static int HeightPixels { get { return Screen.height; } }
    public static float XDPI { get { return Screen.dpi; } }
    public static float YDPI { get { return Screen.dpi; } }
}

/*
 * Stand-in for the Xamarin.Forms.PancakeView package, which is not served here: a plain
 * ContentView. Its rounded corners, borders and shadows are drawn by a phone's renderer and are
 * not rebuilt.
 */
namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
    }
}

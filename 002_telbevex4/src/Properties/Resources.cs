/*
 * Gives typed access to the images and icon stored in the assembly's
 * telbevex4.Properties.Resources resources. Each property read looks the name up through a single
 * shared ResourceManager and casts the result to its type, so a name that is not present gives
 * null.
 */
using System.Drawing;
using System.Resources;

namespace telbevex4.Properties {
	// 画像はすべて空白のプレースホルダ (Resources フォルダ)
	internal static class Resources {
		private static readonly ResourceManager rm = new ResourceManager("telbevex4.Properties.Resources", typeof(Resources).Assembly);
		internal static Bitmap Ba { get { return (Bitmap)rm.GetObject("Ba"); } }
		internal static Bitmap Bb { get { return (Bitmap)rm.GetObject("Bb"); } }
		internal static Bitmap Bc { get { return (Bitmap)rm.GetObject("Bc"); } }
		internal static Bitmap info1 { get { return (Bitmap)rm.GetObject("info1"); } }
		internal static Bitmap info2 { get { return (Bitmap)rm.GetObject("info2"); } }
		internal static Bitmap info3 { get { return (Bitmap)rm.GetObject("info3"); } }
		internal static Bitmap info4 { get { return (Bitmap)rm.GetObject("info4"); } }
		internal static Icon telbevex3server { get { return (Icon)rm.GetObject("telbevex3server"); } }
	}
}

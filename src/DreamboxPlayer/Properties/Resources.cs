using System.Drawing;

namespace DreamboxPlayer.Properties
{
	internal static class Resources
	{
		// The PayPal button's art: a blank placeholder image embedded in the assembly.
		internal static Image paypal
		{
			get { return Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream("DreamboxPlayer.Properties.paypal.png")); }
		}
	}
}

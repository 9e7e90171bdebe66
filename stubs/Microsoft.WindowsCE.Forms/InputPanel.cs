// Stand-in for the soft input panel of Microsoft.WindowsCE.Forms, which only exists on the device.
// It shows no keyboard: it keeps Enabled, raises EnabledChanged when that changes, and reports an
// 80-pixel-high panel along the bottom of the screen as its Bounds.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : Component
	{
		private const int PanelHeight = 80;

		private bool enabled;

		public event EventHandler EnabledChanged;

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				if (enabled != value)
				{
					enabled = value;
					if (EnabledChanged != null)
						EnabledChanged(this, EventArgs.Empty);
				}
			}
		}

		public Rectangle Bounds
		{
			get
			{
				Rectangle screen = Screen.PrimaryScreen.Bounds;
				return new Rectangle(screen.Left, screen.Bottom - PanelHeight, screen.Width, PanelHeight);
			}
		}
	}
}

using System;
using System.Windows.Forms;

namespace KeybdEdit
{
	static class Program
	{
		/// <summary>
		/// The constructor shows the main form, or closes it when the admin password is refused.
		/// </summary>
		[STAThread]
		static void Main()
		{
			MainForm mainForm = new MainForm();
			if (!mainForm.IsDisposed)
				Application.Run(mainForm);
		}
	}
}

using System.Windows.Forms;

namespace KeybdEdit
{

	/// <summary>
	/// Trap dialog that catches the next key press. A bare Shift or Control is ignored, so they
	/// count only as modifiers of the key that follows.
	/// </summary>
	public class TrapForm : Form
	{
		#region Construction

		public TrapForm()
		{
			InitializeComponent();

			this.Text = Resources.TitleTrapForm;
			this.menuCancel.Text = Resources.MenuCancel;
		}

		#endregion

		#region Fields

		private Keys selectedKey;
		private bool control;
		private bool shift;

		#endregion

		#region Operators

		public Keys SelectedKey
		{
			get { return selectedKey; }
		}

		public bool Control
		{
			get { return control; }
		}

		public bool Shift
		{
			get { return shift; }
		}

		#endregion

		#region Event-Handler

#pragma warning disable IDE1006 // Benennungsstile
		private void TrapForm_KeyDown(object sender, KeyEventArgs e) {

			if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey)
				return;

			this.selectedKey = e.KeyCode;
			this.control = e.Control;
			this.shift = e.Shift;
			e.Handled = true;
			this.DialogResult = DialogResult.OK;
		}
#pragma warning restore IDE1006 // Benennungsstile

#pragma warning disable IDE1006 // Benennungsstile
		private void menuCancel_Click(object sender, System.EventArgs e) {

			this.DialogResult = DialogResult.Cancel;
		}
#pragma warning restore IDE1006 // Benennungsstile

		#endregion

		#region Windows Forms Designer generated code

		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuCancel;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menuCancel);
			// 
			// menuCancel
			// 
			this.menuCancel.Text = "Cancel";
			this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
			// 
			// TrapForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.DarkGray;
			this.ClientSize = new System.Drawing.Size(238, 275);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "TrapForm";
			this.Text = "TrapForm";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TrapForm_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

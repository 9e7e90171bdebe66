/*
 * Shows a help dialog that joins four help texts from Resources into one label framed by dark gray
 * panels, with OK and Cancel menu items that set the dialog result.
 */
using System.Windows.Forms;

namespace KeybdEdit
{

	public class HelpForm : Form
	{
		#region Construction

		public HelpForm()
		{
			// InitializeComponent must run first because it creates menuOk, menuCancel and lblInfo
			// and gives them designer texts, which the following lines then replace with resource
			// strings.
			InitializeComponent();

			// Set accelerator button text.
			this.Text = Resources.TitleHelp;
			this.menuOk.Text = Resources.MenuOk;
			this.menuCancel.Text = Resources.MenuCancel;
			// Newline characters put each of the four help texts on its own line in the label,
			// which fills the space between the panels.
			this.lblInfo.Text = string.Format("{0}\n{1}\n{2}\n{3}",
				Resources.Help1, Resources.Help2, Resources.Help3, Resources.Help4);
		}

		#endregion

		#region Event-Handler

#pragma warning disable IDE1006 // Benennungsstile
		private void menuOk_Click(object sender, System.EventArgs e) {

			// When the form is shown with ShowDialog, setting DialogResult closes it and returns
			// this value to the caller.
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

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuOk;
		private System.Windows.Forms.MenuItem menuCancel;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Panel pnlLeft;
		private System.Windows.Forms.Panel pnlRight;
		private System.Windows.Forms.Label lblInfo;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {

				if (this.components != null) {

					this.components.Dispose();
				}
			}

			// Call Base Class
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuOk = new System.Windows.Forms.MenuItem();
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.pnlLeft = new System.Windows.Forms.Panel();
			this.pnlRight = new System.Windows.Forms.Panel();
			this.lblInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menuOk);
			this.mainMenu.MenuItems.Add(this.menuCancel);
			// 
			// menuOk
			// 
			this.menuOk.Text = "OK";
			this.menuOk.Click += new System.EventHandler(this.menuOk_Click);
			// 
			// menuCancel
			// 
			this.menuCancel.Text = "Cancel";
			this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
			// 
			// pnlTop
			// 
			this.pnlTop.BackColor = System.Drawing.Color.DarkGray;
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(238, 12);
			// 
			// pnlBottom
			// 
			this.pnlBottom.BackColor = System.Drawing.Color.DarkGray;
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 264);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(238, 11);
			// 
			// pnlLeft
			// 
			this.pnlLeft.BackColor = System.Drawing.Color.DarkGray;
			this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlLeft.Location = new System.Drawing.Point(0, 12);
			this.pnlLeft.Name = "pnlLeft";
			this.pnlLeft.Size = new System.Drawing.Size(12, 252);
			// 
			// pnlRight
			// 
			this.pnlRight.BackColor = System.Drawing.Color.DarkGray;
			this.pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlRight.Location = new System.Drawing.Point(226, 12);
			this.pnlRight.Name = "pnlRight";
			this.pnlRight.Size = new System.Drawing.Size(12, 252);
			// 
			// lblInfo
			// 
			this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblInfo.Location = new System.Drawing.Point(12, 12);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(214, 252);
			// 
			// HelpForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.DarkGray;
			this.ClientSize = new System.Drawing.Size(238, 275);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.pnlRight);
			this.Controls.Add(this.pnlLeft);
			this.Controls.Add(this.pnlBottom);
			this.Controls.Add(this.pnlTop);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "HelpForm";
			this.Text = "HelpForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}

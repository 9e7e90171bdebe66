namespace KeybdEdit
{
	partial class PasswordForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel pnlCenter;
		private System.Windows.Forms.CheckBox chkShowPassword;
		private System.Windows.Forms.Label lblConfirm;
		private System.Windows.Forms.TextBox tbxConfirm;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox tbxPassword;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuOk;
		private System.Windows.Forms.MenuItem menuCancel;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.pnlCenter = new System.Windows.Forms.Panel();
			this.chkShowPassword = new System.Windows.Forms.CheckBox();
			this.lblConfirm = new System.Windows.Forms.Label();
			this.tbxConfirm = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.tbxPassword = new System.Windows.Forms.TextBox();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuOk = new System.Windows.Forms.MenuItem();
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.pnlCenter.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlCenter
			// 
			this.pnlCenter.BackColor = System.Drawing.Color.DarkGray;
			this.pnlCenter.Controls.Add(this.chkShowPassword);
			this.pnlCenter.Controls.Add(this.lblConfirm);
			this.pnlCenter.Controls.Add(this.tbxConfirm);
			this.pnlCenter.Controls.Add(this.lblPassword);
			this.pnlCenter.Controls.Add(this.tbxPassword);
			this.pnlCenter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlCenter.Location = new System.Drawing.Point(0, 0);
			this.pnlCenter.Name = "pnlCenter";
			this.pnlCenter.Size = new System.Drawing.Size(238, 275);
			// 
			// chkShowPassword
			// 
			this.chkShowPassword.Location = new System.Drawing.Point(9, 112);
			this.chkShowPassword.Name = "chkShowPassword";
			this.chkShowPassword.Size = new System.Drawing.Size(220, 20);
			this.chkShowPassword.TabIndex = 7;
			this.chkShowPassword.Text = "Show password";
			this.chkShowPassword.CheckStateChanged += new System.EventHandler(this.chkShowPassword_CheckStateChanged);
			// 
			// lblConfirm
			// 
			this.lblConfirm.Location = new System.Drawing.Point(9, 64);
			this.lblConfirm.Name = "lblConfirm";
			this.lblConfirm.Size = new System.Drawing.Size(220, 20);
			this.lblConfirm.Text = "Confirm:";
			this.lblConfirm.Visible = false;
			// 
			// tbxConfirm
			// 
			this.tbxConfirm.Location = new System.Drawing.Point(9, 84);
			this.tbxConfirm.Name = "tbxConfirm";
			this.tbxConfirm.PasswordChar = '*';
			this.tbxConfirm.Size = new System.Drawing.Size(220, 23);
			this.tbxConfirm.TabIndex = 6;
			this.tbxConfirm.Visible = false;
			this.tbxConfirm.GotFocus += new System.EventHandler(this.tbxConfirm_GotFocus);
			this.tbxConfirm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbx_KeyPress);
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(9, 12);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(220, 20);
			this.lblPassword.Text = "Enter password (min. 4 digits):";
			// 
			// tbxPassword
			// 
			this.tbxPassword.Location = new System.Drawing.Point(9, 34);
			this.tbxPassword.Name = "tbxPassword";
			this.tbxPassword.PasswordChar = '*';
			this.tbxPassword.Size = new System.Drawing.Size(220, 23);
			this.tbxPassword.TabIndex = 5;
			this.tbxPassword.GotFocus += new System.EventHandler(this.tbxPassword_GotFocus);
			this.tbxPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbx_KeyPress);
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
			// PasswordForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(238, 275);
			this.Controls.Add(this.pnlCenter);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "PasswordForm";
			this.Text = "Password";
			this.Load += new System.EventHandler(this.PasswordForm_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PasswordForm_Closing);
			this.pnlCenter.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}

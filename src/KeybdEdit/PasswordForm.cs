/*
 * Asks for a password, and in confirm mode a second copy, and checks them when the dialog closes
 * with OK. Load shows or hides the confirm box according to Confirm. Closing enforces the minimum
 * length and the match only in confirm mode. The Enter key and the OK menu both close through
 * those checks.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace KeybdEdit
{
	public partial class PasswordForm : Form
	{
		#region Construction

		public PasswordForm()
		{
			InitializeComponent();

			this.Text = Resources.TitlePassword;

			// Localize 
			menuOk.Text = Resources.MenuOk;
			menuCancel.Text = Resources.MenuCancel;
			lblPassword.Text = Resources.LblPassword;
			lblConfirm.Text = Resources.LblConfirm;
			chkShowPassword.Text = Resources.ChkShowPassword;

			// Both boxes stop input at 12 characters, so only the minimum length needs checking on
			// close.
			tbxPassword.MaxLength = Max;
			tbxConfirm.MaxLength = Max;
		}

		#endregion

		#region Fields

		private const char PasswordChar = '*';
		public const int Min = 4;
		public const int Max = 12;

		private bool confirm = false;

		#endregion

		#region Operators

		public bool Confirm
		{
			get { return confirm; }
			set { confirm = value; }
		}

		public string Password
		{
			get { return tbxPassword.Text; }
			set { tbxPassword.Text = value; }
		}

		public bool Validation
		{
			get { return tbxPassword.Text.Equals(tbxConfirm.Text); }
		}

		#endregion

		#region Event Handlers

		private void PasswordForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				if (Confirm == true)
				{
					// An empty password is allowed, while one of 1 to 3 characters triggers the
					// warning. Answering OK keeps the form open; answering Cancel lets it close
					// with OK and the short password.
					if (tbxPassword.Text.Length != 0 && tbxPassword.Text.Length < Min)
					{
						// Password is too short
						if (MessageBox.Show(Resources.MsgPasswordTooShort,
							Resources.MsgWarning, MessageBoxButtons.OKCancel,
							MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
						{
							e.Cancel = true;
						}
					}
					else if (!this.Validation)
					{
						// Password is not confirmed
						if (MessageBox.Show(Resources.MsgPasswordsNoMatch,
							Resources.MsgWarning, MessageBoxButtons.OKCancel,
							MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
						{
							e.Cancel = true;
						}
					}
				}
			}
		}

		private void PasswordForm_Load(object sender, EventArgs e)
		{
			if (confirm)
			{
				lblConfirm.Visible = true;
				tbxConfirm.Visible = true;
			}
			else
			{
				// Without confirmation any preset password is discarded, so the box always starts
				// empty.
				Password = "";

				lblConfirm.Visible = false;
				tbxConfirm.Visible = false;
			}

			// Copying the password into the confirm box lets a preset password pass Validation
			// unchanged.
			tbxConfirm.Text = tbxPassword.Text;
			chkShowPassword.Checked = false;
			tbxPassword.Focus();
		}

		private void menuOk_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void menuCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void chkShowPassword_CheckStateChanged(object sender, EventArgs e)
		{
			if (chkShowPassword.Checked)
			{
				// A PasswordChar of '\0' shows the plain text in both boxes.
				tbxPassword.PasswordChar = '\0';
				tbxConfirm.PasswordChar = '\0';
			}
			else
			{
				tbxPassword.PasswordChar = PasswordChar;
				tbxConfirm.PasswordChar = PasswordChar;
			}
		}

		#endregion

		private void tbxPassword_GotFocus(object sender, EventArgs e)
		{
			inputPanel.Enabled = true;
		}

		private void tbxConfirm_GotFocus(object sender, EventArgs e)
		{
			inputPanel.Enabled = true;
		}

		private void tbx_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter in either box sets DialogResult, which closes the form through Closing and its
			// checks.
			if (e.KeyChar == '\r')
			{
				DialogResult = DialogResult.OK;
			}
		}
	}
}

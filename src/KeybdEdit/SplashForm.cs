/*
 * Shows a progress screen whose bar either advances once per status update, when a step count is
 * given, or cycles on a timer when steps is zero. UpdateStatus and CloseSplashscreen re-invoke
 * themselves on the form's thread, so other threads can call them through dUpdateStatus and the
 * close handler.
 */
using System;
using System.Windows.Forms;

namespace KeybdEdit
{
	public class SplashForm : Form
	{
		#region Fields

		private const int ProgressInterval = 5;

		// Create thread-safe delegate
		public DelegateUpdateStatus dUpdateStatus;

		private bool useSteps;

		#endregion

		#region Construction

		public SplashForm(string title, string description, int steps)
		{
			InitializeComponent();

			// Set form properties
			this.Text = title;
			lblDescription.Text = description;

			// Create thread-safe delegate
			dUpdateStatus = new DelegateUpdateStatus(UpdateStatus);

			// A nonzero steps value becomes the bar's maximum, and only status updates advance the
			// bar. Zero starts the timer and keeps the bar's default maximum.
			if (steps != 0) {

				useSteps = true;
				pgbStatus.Maximum = steps;
			} else {
				// Use auto-progress.
				timerSplash.Enabled = true;
			}
		}
		#endregion

		#region Activity Control

		public void CloseSplashscreen(object sender, EventArgs e)
		{
			if (InvokeRequired) {
				Invoke(new EventHandler(this.CloseSplashscreen));
				return;
			}
			Close();
		}

		private void UpdateStatus(string status)
		{
			if (InvokeRequired) {
				Invoke(dUpdateStatus, status);
				return;
			}

			lblStatus.Text = status;
			// The bound keeps Value within Maximum: with steps 5, a sixth update changes the text
			// but leaves the bar at 5.
			if (useSteps && pgbStatus.Value < pgbStatus.Maximum) {
				pgbStatus.Value++;
			}
		}
		#endregion

		#region Event-Handler

		private void timerSplash_Tick(object sender, EventArgs e)
		{
			if (pgbStatus.Value < pgbStatus.Maximum) {

				// With Maximum 100 and Value 98, adding 5 would pass the maximum, so the bar is
				// clamped to 100. The next tick resets it to Minimum, so the bar keeps looping.
				if (pgbStatus.Value + ProgressInterval > pgbStatus.Maximum) {
					pgbStatus.Value = pgbStatus.Maximum;
				} else {
					pgbStatus.Value += ProgressInterval;
				}
			} else {

				pgbStatus.Value = pgbStatus.Minimum;
			}
		}
		#endregion

		#region Windows Forms Designer generated code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ProgressBar pgbStatus;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Timer timerSplash;
		private System.Windows.Forms.Label lblDescription;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {

				if (components != null) {

					components.Dispose();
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
			this.components = new System.ComponentModel.Container();
			this.pgbStatus = new System.Windows.Forms.ProgressBar();
			this.lblStatus = new System.Windows.Forms.Label();
			this.timerSplash = new System.Windows.Forms.Timer(this.components);
			this.lblDescription = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pgbStatus
			// 
			this.pgbStatus.Location = new System.Drawing.Point(12, 108);
			this.pgbStatus.Name = "pgbStatus";
			this.pgbStatus.Size = new System.Drawing.Size(212, 20);
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(12, 132);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(212, 20);
			// 
			// timerSplash
			// 
			this.timerSplash.Tick += new System.EventHandler(this.timerSplash_Tick);
			// 
			// lblDescription
			// 
			this.lblDescription.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lblDescription.Location = new System.Drawing.Point(12, 24);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(212, 68);
			// 
			// SplashForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.DarkGray;
			this.ClientSize = new System.Drawing.Size(238, 275);
			this.ControlBox = false;
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.pgbStatus);
			this.MinimizeBox = false;
			this.Name = "SplashForm";
			this.Text = "Info";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}
		#endregion

		#region Delegates

		public delegate void DelegateUpdateStatus(string status);

		#endregion
	}
}

namespace KeybdEdit
{
	partial class FileDialogEx
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuOk;
		private System.Windows.Forms.MenuItem menuCancel;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.TextBox tbxFile;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.ListView lsvData;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
		private System.Windows.Forms.StatusBar statusBar;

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
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuOk = new System.Windows.Forms.MenuItem();
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.tbxFile = new System.Windows.Forms.TextBox();
			this.lblFile = new System.Windows.Forms.Label();
			this.lsvData = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.pnlTop.SuspendLayout();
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
			this.pnlTop.Controls.Add(this.tbxFile);
			this.pnlTop.Controls.Add(this.lblFile);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(238, 40);
			// 
			// tbxFile
			// 
			this.tbxFile.Location = new System.Drawing.Point(64, 8);
			this.tbxFile.Name = "tbxFile";
			this.tbxFile.Size = new System.Drawing.Size(168, 23);
			this.tbxFile.TabIndex = 0;
			this.tbxFile.GotFocus += new System.EventHandler(this.tbxFile_GotFocus);
			this.tbxFile.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxFile_KeyPress);
			this.tbxFile.LostFocus += new System.EventHandler(this.tbxFile_LostFocus);
			// 
			// lblFile
			// 
			this.lblFile.Location = new System.Drawing.Point(4, 12);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(56, 20);
			this.lblFile.Text = "File:";
			// 
			// lsvData
			// 
			this.lsvData.Columns.Add(this.columnHeader1);
			this.lsvData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lsvData.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lsvData.Location = new System.Drawing.Point(0, 40);
			this.lsvData.Name = "lsvData";
			this.lsvData.Size = new System.Drawing.Size(238, 211);
			this.lsvData.TabIndex = 0;
			this.lsvData.View = System.Windows.Forms.View.Details;
			this.lsvData.ItemActivate += new System.EventHandler(this.lsvData_ItemActivate);
			this.lsvData.SelectedIndexChanged += new System.EventHandler(this.lsvData_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "FileSystemEntries";
			this.columnHeader1.Width = 238;
			// 
			// inputPanel
			// 
			this.inputPanel.EnabledChanged += new System.EventHandler(this.inputPanel_EnabledChanged);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 251);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(238, 24);
			// 
			// FileDialogEx
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(238, 275);
			this.Controls.Add(this.lsvData);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.pnlTop);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "FileDialogEx";
			this.Text = "File";
			this.Load += new System.EventHandler(this.FileDialogEx_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FileDialogEx_Closing);
			this.pnlTop.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}

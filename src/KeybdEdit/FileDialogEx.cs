/*
 * Shows a modal file browser for opening or saving. It has a list of the current directory's
 * subfolders and matching files, a name box, and a status bar showing the path. Load sets the
 * title and the box state from OpenFile, then calls Populate. Selecting or activating list items
 * fills the box or moves into another directory, and closing with OK turns the box text into
 * FileName. The isLoaded flag lets the on-screen keyboard resize the list only while the form is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Microsoft.WindowsCE.Forms;

namespace KeybdEdit
{
	public partial class FileDialogEx : Form
	{
		public enum FileSystemKind
		{
			File = 1,
			Directory = 2,
			StorageCard = 3,
		};

		#region FileSystemEntry

		/// <summary>
		/// Stored in each ListViewItem's Tag, so the list handlers can tell directories from files
		/// and know which full path to move to.
		/// </summary>
		public class FileSystemEntry
		{
			#region Construction

			public FileSystemEntry(string fullPath, FileSystemKind kind)
			{
				this.fullPath = fullPath;
				this.kind = kind;
			}


			#endregion

			#region Fields

			private string fullPath;
			private FileSystemKind kind;

			#endregion

			#region Operators

			public string FullPath
			{
				get { return fullPath; }
			}

			public FileSystemKind Kind
			{
				get { return kind; }
			}

			#endregion

			#region Implementation of Object

			public override string ToString()
			{
				// Directories are shown upper-cased to set them apart from files: \My
				// Docs\notes.txt shows as notes.txt, while \My Docs\Work shows as WORK.
				return (kind == FileSystemKind.File) ?
					Path.GetFileName(fullPath) :
					Path.GetFileName(fullPath).ToUpper();
			}

			#endregion
		}

		#endregion

		#region Construction

		public FileDialogEx()
		{
			InitializeComponent();

			// Localize 
			menuCancel.Text = Resources.MenuCancel;
			menuOk.Text = Resources.MenuOk;
			lblFile.Text = Resources.LblFile;
		}

		#endregion

		#region Fields

		private const string RootDirectory = "\\";
		/// <summary>
		/// Starts at the root. Populate lists this directory, and Closing joins the chosen name
		/// onto it.
		/// </summary>
		private string currentDirectory = RootDirectory;
		private string searchPattern = "*";
		private string fileName = "";
		private List<string> fileSystemEntries = new List<string>();
		private bool isLoaded = false;
		private bool openFile = false;

		private const string InvalidFileChars = "\"<>|:*?\\/.;,";
		#endregion

		#region Operators

		public bool OpenFile
		{
			get { return openFile; }
			set { openFile = value; }
		}

		public string InitialDirectory
		{
			get { return currentDirectory; }
			set
			{
				// A directory that does not exist is ignored and the previous value stays.
				if (Directory.Exists(value))
					currentDirectory = value;
			}
		}

		public string SearchPattern
		{
			get { return searchPattern; }
			set
			{
				char[] invalidPathChars = Path.GetInvalidPathChars();
				// A pattern with invalid path characters or ".." is ignored, keeping the previous
				// pattern.
				if (value.IndexOfAny(invalidPathChars) == -1 &&
					value.IndexOf("..") == -1)
				{
					searchPattern = value;
				}
			}
		}

		public string FileName
		{
			get { return fileName; }
		}

		#endregion

		#region Event Handlers

		private void FileDialogEx_Load(object sender, EventArgs e)
		{
			// Set before any input panel change, so EnabledChanged resizes the list only while the
			// form is shown. A close that goes through clears it again.
			isLoaded = true;

			ResizeListView();
			
			// Cleared on every Load. A Cancel close never sets it, so FileName stays empty after
			// Cancel.
			fileName = "";
			tbxFile.Text = fileName;
			if (OpenFile)
			{
				this.Text = Resources.TitleOpen;
				// In open mode the box cannot be typed into and is filled only by picking a file
				// in the list.
				tbxFile.Enabled = false;
			}
			else
			{
				this.Text = Resources.TitleSave;
				tbxFile.Enabled = true;
			}

			Populate();
		}

		private void FileDialogEx_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				if (tbxFile.Text.Length > 0)
				{
					// The name is joined onto the directory being shown, for example \My Docs plus
					// notes gives \My Docs\notes.
					string s = Path.Combine(currentDirectory, tbxFile.Text);
					char[] invalidPathChars = Path.GetInvalidPathChars();
					if (s.IndexOfAny(invalidPathChars) == -1)
					{
						fileName = s;
					}
					else
					{
						MessageBox.Show(Resources.MsgInvalidFile);
						e.Cancel = true;
					}
				}
				else
				{
					// An empty name cancels the close with a message, so OK cannot close the
					// dialog until a name is typed or picked.
					MessageBox.Show(Resources.MsgNoFile);
					e.Cancel = true;
				}
			}

			// A cancelled close keeps the form shown, and so loaded
			isLoaded = e.Cancel;
		}

		private void menuOk_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void menuCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void lsvData_ItemActivate(object sender, EventArgs e)
		{
			ListView lsvData = sender as ListView;
			if ((lsvData != null) &&
				(lsvData.SelectedIndices.Count > 0))
			{
				ListViewItem item = lsvData.Items[lsvData.SelectedIndices[0]];
				FileSystemEntry entry = (FileSystemEntry)item.Tag;
				// A directory, including the parent entry, is entered and relisted. A file closes
				// with OK and goes through the checks in Closing.
				switch (entry.Kind)
				{
					case FileSystemKind.Directory:
						currentDirectory = entry.FullPath;
						Populate();
						break;
					case FileSystemKind.File:
						DialogResult = DialogResult.OK;
						break;
				}
			}
		}

		private void lsvData_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lsvData = sender as ListView;
			if ((lsvData != null) &&
				(lsvData.SelectedIndices.Count > 0))
			{
				ListViewItem item = lsvData.Items[lsvData.SelectedIndices[0]];
				FileSystemEntry entry = (FileSystemEntry)item.Tag;
				switch (entry.Kind)
				{
					case FileSystemKind.Directory:
						// Selecting a directory clears the name box; selecting a file puts its
						// bare file name there.
						tbxFile.Text = "";
						break;
					case FileSystemKind.File:
						tbxFile.Text = entry.ToString();
						break;
				}
			}
		}

		private void tbxFile_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Any listed character is marked handled and never reaches the box. Since '.' and both
			// path separators are listed, a typed name has no extension or folder part.
			e.Handled = InvalidFileChars.IndexOf(e.KeyChar) != -1;
		}

		#endregion

		#region Other Stuff

		private void Populate()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				statusBar.Text = currentDirectory;
				lsvData.BeginUpdate();
				tbxFile.Text = "";
				lsvData.Items.Clear();
				// Every level except the root gets a parent entry. Path.GetDirectoryName turns \My
				// Docs\Work into \My Docs, and \My Docs into \.
				if (currentDirectory != RootDirectory)
				{
					FileSystemEntry entry = new FileSystemEntry(Path.GetDirectoryName(currentDirectory),
						FileSystemKind.Directory);
					ListViewItem item = new ListViewItem(Resources.UpperDirectory);
					item.Tag = entry;
					lsvData.Items.Add(item);
				}
				fileSystemEntries.Clear();
				// Directories come first, then files matching searchPattern, and each group is
				// sorted by full path.
				fileSystemEntries.AddRange(Directory.GetDirectories(currentDirectory));
				fileSystemEntries.Sort();
				foreach (string fileSystemDirectory in fileSystemEntries)
				{
					FileSystemEntry entry = new FileSystemEntry(fileSystemDirectory,
						FileSystemKind.Directory);
					ListViewItem item = new ListViewItem(entry.ToString());
					item.Tag = entry;
					lsvData.Items.Add(item);
				}
				fileSystemEntries.Clear();
				fileSystemEntries.AddRange(Directory.GetFiles(currentDirectory, searchPattern));
				fileSystemEntries.Sort();
				foreach (string fileSystemFile in fileSystemEntries)
				{
					FileSystemEntry entry = new FileSystemEntry(fileSystemFile,
						FileSystemKind.File);
					ListViewItem item = new ListViewItem(entry.ToString());
					item.Tag = entry;
					lsvData.Items.Add(item);
				}
				// A width of -1 sizes the single column to its longest entry.
				lsvData.Columns[0].Width = -1;
			}
			catch (Exception)
			{
			}
			finally
			{
				// These run even when listing throws, for example on an unreadable directory. The
				// list then keeps whatever was added before the error.
				lsvData.EndUpdate();
				Cursor.Current = Cursors.Default;
			}
		}

		private void ResizeListView()
		{
			// Example: with the list filling 211 pixels, an 80-pixel panel and the 24-pixel status
			// bar, the list docks to the top at 211 - 80 + 24 = 155 pixels high.
			if (inputPanel.Enabled)
			{
				// Save the current width
				int width = lsvData.Width;

				// Dock to top
				lsvData.Dock = DockStyle.Top;

				// Subtract keyboard size and add back status bar height
				lsvData.Height = lsvData.Height - inputPanel.Bounds.Height + statusBar.Height;

				// Restore the width
				lsvData.Width = width;
			}
			else
			{
				// With the keyboard hidden, the list fills the free space again and regains its
				// full height.
				lsvData.Dock = DockStyle.Fill;
			}
		}

		#endregion

		private void tbxFile_GotFocus(object sender, EventArgs e)
		{
			inputPanel.Enabled = true;
		}

		private void tbxFile_LostFocus(object sender, EventArgs e)
		{
			inputPanel.Enabled = false;
		}

		private void inputPanel_EnabledChanged(object sender, EventArgs e)
		{
			// Panel changes before Load and after a close that goes through are ignored.
			if (isLoaded)
			{
				ResizeListView();
			}
		}
	}
}

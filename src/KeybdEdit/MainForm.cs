/*
 * Edits a device's keyboard configuration: user key remappings, Fn key locks, alpha input modes
 * and application launch keys, all held in one KeySettings collection. The constructor runs a
 * splash form on its own thread, localizes the controls, reads the admin password, model and
 * platform, loads the current settings with Open and keeps a Clone as backup. Each tab edits one
 * working key object: Update* methods fetch the key matching the current combo selection from
 * KeySettings, Populate* methods copy it into the controls, and click handlers write control state
 * back. Menu commands store or remove keys, import, export, write or reset, and closing offers to
 * save when settings differ from the backup.
 */
namespace KeybdEdit {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using CalmeRel.Samples.Keyboard;
    using Calib.SystemLibNet;
    using Microsoft.Win32;
    using Microsoft.WindowsCE.Forms;

    /// <summary>
    /// Main editor window. Tab pages are added in a fixed order, so SelectedIndex 0 to 4 means user
    /// keys, Fn key, alpha key, app keys and test. UpdateStatusBar, menuCreate_Click and
    /// menuRemove_Click switch on these numbers, so reordering the pages in InitializeComponent
    /// changes which key each index acts on.
    /// </summary>
    public class MainForm : Form {
        // Constants
        private const int PlatformWindowsMobile = 502;
        /// <summary>
        /// File filter used when picking an application for a launch key; that browse starts at
        /// InitialDirectoryExecutable.
        /// </summary>
        private const string SearchPatternExecutable = "*.exe";
        /// <summary>
        /// Start folder for both importing and exporting settings files.
        /// </summary>
        private const string InitialDirectoryConfig = @"\My Documents";
        private const string InitialDirectoryExecutable = @"\";
        /// <summary>
        /// Only the extension of this name is used. "KeySettings.kbd" yields ".kbd", so import and
        /// export filter on "*.kbd", and export forces ".kbd" onto the chosen file name.
        /// </summary>
        private const string ConfigFileName = "KeySettings.kbd";

        // Registry keys
        private const string RegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Dordario\KeybdConfig";
        /// <summary>
        /// Registry value under RegKey that holds the admin password as a string. An empty or
        /// absent value skips the startup prompt and the old-password check in menuPassword_Click.
        /// </summary>
        private const string RegValueAdmin = "Admin";

        // Controls
        private IContainer components;
        private MainMenu mainMenu;
        private StatusBar statusBar;
        private MenuItem menuCreate;
        private TabControl tabControl;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Panel pnlCenter1;
        private Label lblKeyMode;
        private Label lblKeyId;
        private ComboBox cmbKeyId;
        private Label lblIndex;
        private Label lblVirtualKey;
        private Button btnTrap;
        private ComboBox cmbKeyMode;
        private TextBox tbxVirtualKey;
        private NumericUpDown nudBuffer;
        private CheckBox chkKeybdDeviceSilentRepeat;
        private CheckBox chkKeybdDeviceSilent;
        private CheckBox chkVfNop;
        private CheckBox chkVfNoKeyUp;
        private CheckBox chkVfMenu;
        private CheckBox chkVfControl;
        private CheckBox chkVfShift;
        private CheckBox chkVfNoFixPage;
        private CheckBox chkVfPage;
        private Panel pnlCenter2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private Panel pnlCenter3;
        private Panel pnlCenter4;
        private CheckBox chkFnKeyStateFn9;
        private CheckBox chkFnKeyStateFn8;
        private CheckBox chkFnKeyStateFn7;
        private CheckBox chkFnKeyStateFn6;
        private CheckBox chkFnKeyStateFn5;
        private CheckBox chkFnKeyStateFn4;
        private CheckBox chkFnKeyStateFn3;
        private CheckBox chkFnKeyStateFn2;
        private CheckBox chkFnKeyStateFn1;
        private CheckBox chkFnKeyStateFn0;
        private CheckBox chkFnKeyLock;
        private CheckBox chkInputModeAlphaS;
        private CheckBox chkInputModeAlpha;
        private CheckBox chkInputModePhone;
        private CheckBox chkInputModeNumeric;
        private Button btnAppKeyOpenFile;
        private MenuItem menuMenu;
        private MenuItem menuRemove;
        private CheckBox chkUserKeyReset;
        private ComboBox cmbLaunchKey;
        private Label lblAppKeyPath;
        private Button btnAppKeyDelete;
        private Label lblLaunchKey;
        private Label lblAlphaKeyDescription;
        private Label lblFnKeyLockDescription;
        private Label lblFnKeyDescription;
        private Label lblAppKeysDescription;
        private Label lblApp;
        private MenuItem menuRemoveAll;
        private MenuItem menuItem3;
        private MenuItem menuImport;
        private MenuItem menuImportFromFile;
        private MenuItem menuExportToFile;
        private MenuItem menuItem2;
        private MenuItem menuEnable;
        private MenuItem menuDisable;
        private MenuItem menuReset;
        private TabPage tabPage5;
        private Panel panel1;
        private Label lblTestDescription;
        private TextBox tbxTest;
        private Button btnTestClear;
        private MenuItem menuItem1;
        private MenuItem menuAbout;
        private InputPanel inputPanel;
        private MenuItem menuPassword;
        private MenuItem menuHelp;

        // Variables
        private bool initialized;
        /// <summary>
        /// Set by InitializeModel. A value of 10 or 11 makes InitializeKeyMappings map the left and
        /// right triggers crosswise.
        /// </summary>
        private int model;
        /// <summary>
        /// Stays 0 when SysGetModelName fails, which counts as not PlatformWindowsMobile and so
        /// leads to maximized forms.
        /// </summary>
        private int platform;
        /// <summary>
        /// CPU mode that MainForm_Closing passes back to SysSetCPUMode. It stays -1 unless the get
        /// and the set in InitializeCpuMode both returned -1.
        /// </summary>
        private int cpuMode = -1;
        private string appDirectory = @"\";
        /// <summary>
        /// Admin password read from the registry at startup and replaced by menuPassword_Click. An
        /// empty string turns off both password prompts.
        /// </summary>
        private string password = "";

        // Keys
        private UserKey userKey;
        /// <summary>
        /// Working copies of the key being edited on each tab. Update* methods replace them with
        /// the instances KeySettings returns, and click handlers change them until menuCreate_Click
        /// stores them.
        /// </summary>
        private AppKey appKey;
        private FnKey fnKey;
        private FnKeyLock fnKeyLock;
        private AlphaKey alphaKey;
        private KeySettings keySettings;
        /// <summary>
        /// Clone of keySettings taken right after Open. MainForm_Closing compares against it to
        /// decide whether saving is offered.
        /// </summary>
        private KeySettings backup;

        // Members
        private TrapForm trapForm;
        /// <summary>
        /// One dialog is shared for picking executables and settings files. Each caller sets
        /// OpenFile, SearchPattern and InitialDirectory before ShowDialog, because the previous
        /// caller's values remain.
        /// </summary>
        private FileDialogEx fileDialogEx;
        private PasswordForm passwordForm;
        private HelpForm helpForm;
        /// <summary>
        /// Non-null while the splash is up. OnPaint and OnPaintBackground skip drawing during that
        /// time, and StopSplashscreen sets it back to null.
        /// </summary>
        private SplashForm splashscreen;
        /// <summary>
        /// Background thread running the splash form's message loop, so the splash keeps responding
        /// while the constructor works.
        /// </summary>
        private Thread splashscreenThread;

        // Maps virtual key to key id
        private SortedList<int, KeyId> keyMappings;

        /// <summary>
        /// Startup order matters. The splash needs a window handle before BeginInvoke can update
        /// it. The combos need their data sources before InitializeKeyMappings reads their items.
        /// keySettings must be opened before the combo selections and UpdateAllKeys load the
        /// working keys. Any exception shows its message and closes the form, and the password
        /// check at the end either shows the form or closes it.
        /// </summary>
        public MainForm() {
            // Required by the Windows Form Designer
            InitializeComponent();
            // Initialize CPU mode
            InitializeCpuMode();

            // Create and show splashscreen
            try {
                // StartSplashscreen gives the splash its own thread and message loop. Marking the
                // thread as background means it does not keep the process alive once the main form
                // ends.
                splashscreenThread = new Thread(new ThreadStart(StartSplashscreen));
                splashscreenThread.IsBackground = true;
                splashscreenThread.Priority = ThreadPriority.AboveNormal;
                splashscreenThread.Start();
                int sleep = 0;
                // Polls every 200 ms until the splash exists and has a handle, since BeginInvoke
                // needs one. The counter allows 20 waits. When the 21st wait ends (about 4.2 s of
                // sleeping), the thread is aborted and a TimeoutException goes to the catch block,
                // which closes the form.
                while (this.splashscreen == null || !this.splashscreen.IsHandleCreated) {
                    Thread.Sleep(200);
                    if (++sleep > 20) {
                        splashscreenThread.Abort();
                        Thread.Sleep(1000);
                        // No splashscreen came up: give up the start
                        throw new TimeoutException();
                    }
                }

                // Localize
                Resources.Culture = CultureInfo.CurrentCulture;
                // Also update splashscreen
                this.splashscreen.BeginInvoke(this.splashscreen.dUpdateStatus, Resources.SplashGlobalization);

                // Localize Mainform
                this.Text = Resources.TitleMain;
                // These assignments replace the designer's English defaults with strings from
                // Resources. They are read after Resources.Culture was set to the current culture,
                // so each control shows the device language.
                menuCreate.Text = Resources.MenuCreate;
                menuMenu.Text = Resources.MenuMenu;
                menuRemove.Text = Resources.MenuRemove;
                menuRemoveAll.Text = Resources.MenuRemoveAll;
                menuImport.Text = Resources.MenuImport;
                menuImportFromFile.Text = Resources.MenuImportFromFile;
                menuExportToFile.Text = Resources.MenuExportToFile;
                menuEnable.Text = Resources.MenuEnable;
                menuDisable.Text = Resources.MenuDisable;
                menuReset.Text = Resources.MenuReset;
                menuAbout.Text = Resources.MenuAbout;
                tabPage1.Text = Resources.TabUserKeys;
                tabPage2.Text = Resources.TabFnKey;
                tabPage3.Text = Resources.TabAlphaKey;
                tabPage4.Text = Resources.TabAppKeys;
                tabPage5.Text = Resources.TabTest;
                lblKeyId.Text = Resources.LblKeyId;
                lblKeyMode.Text = Resources.LblKeyMode;
                lblVirtualKey.Text = Resources.LblVirtualKey;
                lblIndex.Text = Resources.LblIndex;
                lblFnKeyDescription.Text = Resources.LblFnKeyDescription;
                chkFnKeyLock.Text = Resources.ChkFnKeyLock;
                lblFnKeyLockDescription.Text = Resources.LblFnKeyLockDescription;
                chkFnKeyStateFn0.Text = Resources.ChkFnKeyStateFn0;
                chkFnKeyStateFn1.Text = Resources.ChkFnKeyStateFn1;
                chkFnKeyStateFn2.Text = Resources.ChkFnKeyStateFn2;
                chkFnKeyStateFn3.Text = Resources.ChkFnKeyStateFn3;
                chkFnKeyStateFn4.Text = Resources.ChkFnKeyStateFn4;
                chkFnKeyStateFn5.Text = Resources.ChkFnKeyStateFn5;
                chkFnKeyStateFn6.Text = Resources.ChkFnKeyStateFn6;
                chkFnKeyStateFn7.Text = Resources.ChkFnKeyStateFn7;
                chkFnKeyStateFn8.Text = Resources.ChkFnKeyStateFn8;
                chkFnKeyStateFn9.Text = Resources.ChkFnKeyStateFn9;
                lblAlphaKeyDescription.Text = Resources.LblAlphaKeyDescription;
                chkInputModeNumeric.Text = Resources.ChkInputModeNumeric;
                chkInputModeAlpha.Text = Resources.ChkInputModeAlpha;
                chkInputModeAlphaS.Text = Resources.ChkInputModeAlphaS;
                chkInputModePhone.Text = Resources.ChkInputModePhone;
                lblAppKeysDescription.Text = Resources.LblAppKeysDescription;
                lblLaunchKey.Text = Resources.LblLaunchKey;
                lblApp.Text = Resources.LblApp;
                btnAppKeyDelete.Text = Resources.BtnAppKeyDelete;
                lblTestDescription.Text = Resources.LblTestDescription;
                btnTestClear.Text = Resources.BtnTestClear;

                // Get application directory
                appDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                // Get admin password
                password = (string)Registry.GetValue(RegKey, RegValueAdmin, "") ?? "";
                // Get model
                InitializeModel();

                // Update splashscreen
                this.splashscreen.BeginInvoke(this.splashscreen.dUpdateStatus, Resources.SplashUserInterface);
                // Create objects
                this.fnKey = new FnKey();
                // Default key objects give every handler something to work on before keySettings
                // exists. UpdateAllKeys later swaps in the instances that keySettings returns for
                // the selected combo items.
                this.fnKeyLock = new FnKeyLock();
                this.alphaKey = new AlphaKey();
                this.userKey = new UserKey(KeyId.KEYID_0, KeyMode.KEY_MODE_NUM);
                this.appKey = new AppKey(LaunchKey.Fn7LaunchPath);
                // Initialize key mappings
                this.keyMappings = new SortedList<int, KeyId>();
                // Assigning a DataSource can raise SelectedIndexChanged, which runs UpdateUserKey
                // or UpdateAppKey. Both do nothing yet, because keySettings is still null at this
                // point.
                cmbKeyId.BeginUpdate();
                cmbKeyId.DataSource = KeySettings.GetKeyIds();
                cmbKeyId.EndUpdate();
                cmbKeyMode.BeginUpdate();
                cmbKeyMode.DataSource = KeySettings.GetKeyModes();
                cmbKeyMode.EndUpdate();
                cmbLaunchKey.BeginUpdate();
                cmbLaunchKey.DataSource = KeySettings.GetLaunchKeys();
                cmbLaunchKey.EndUpdate();
                // Initialize key mappings from default keys
                this.InitializeKeyMappings();
                // Create forms
                this.trapForm = new TrapForm();
                this.fileDialogEx = new FileDialogEx();
                this.passwordForm = new PasswordForm();
                this.helpForm = new HelpForm();
                // The platform value comes from InitializeModel; every form is maximized unless
                // the device reports PlatformWindowsMobile.
                if (this.platform != PlatformWindowsMobile) {
                    this.WindowState = FormWindowState.Maximized;
                    this.passwordForm.WindowState = FormWindowState.Maximized;
                    this.helpForm.WindowState = FormWindowState.Maximized;
                    this.trapForm.WindowState = FormWindowState.Maximized;
                    this.fileDialogEx.WindowState = FormWindowState.Maximized;
                }

                // Update splashscreen
                this.splashscreen.BeginInvoke(this.splashscreen.dUpdateStatus, Resources.SplashConfiguration);
                // Query current keys
                this.keySettings = new KeySettings();
                // Loads the current configuration. If Open throws, the catch block reports the
                // message and closes the form.
                this.keySettings.Open();

                // Update splashscreen
                this.splashscreen.BeginInvoke(this.splashscreen.dUpdateStatus, Resources.SplashComputing);
                // Done, create a backup copy
                this.backup = (KeySettings)this.keySettings.Clone();
                // Select comboboxes
                cmbKeyId.SelectedIndex = 0;
                // Setting these indices can raise the SelectedIndexChanged handlers, which now
                // load keys from keySettings. initialized is still false here, so UpdateStatusBar
                // stays silent until the explicit call below.
                cmbKeyMode.SelectedIndex = 0;
                cmbLaunchKey.SelectedIndex = 0;
                // Update fields
                this.UpdateAllKeys();
                // All fine
                this.initialized = true;

                // Update statusbar
                this.UpdateStatusBar();

                // The splash is closed before the password dialog so it cannot cover it, and
                // clearing the field lets the main form paint. With an empty password the dialog
                // is skipped. Otherwise the entered text must equal the registry value exactly, or
                // the form closes.
                this.StopSplashscreen();
                // Show later if password is OK
                if (this.password.Equals("") || (this.passwordForm.ShowDialog() == DialogResult.OK && this.password.Equals(this.passwordForm.Password))) {
                    // Hides the soft keyboard that the password dialog may have left open.
                    this.inputPanel.Enabled = false;
                    this.Show();
                } else
                    this.Close();
            } catch (Exception ex) {
                // Tell the user why the program ends
                this.StopSplashscreen();
                // The exception text, including the splash TimeoutException, is the only report
                // the user gets before the form closes.
                MessageBox.Show(ex.Message, Resources.MsgError);
                this.Close();
            } finally {
                // Terminate splashscreen
                this.StopSplashscreen();
            }
        }

        /// <summary>
        /// Designer components are released only on an explicit Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu, status bar and five tab pages. The VK box accepts at most two
        /// characters, and the buffer index runs from 0 to 15. Checkboxes are wired to Click, not
        /// CheckedChanged, so setting Checked from code does not write into the key objects.
        /// </summary>
        private void InitializeComponent() {
            this.mainMenu = new MainMenu();
            this.menuCreate = new MenuItem();
            this.menuMenu = new MenuItem();
            this.menuRemove = new MenuItem();
            this.menuRemoveAll = new MenuItem();
            this.menuItem3 = new MenuItem();
            this.menuImport = new MenuItem();
            this.menuImportFromFile = new MenuItem();
            this.menuExportToFile = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.menuEnable = new MenuItem();
            this.menuDisable = new MenuItem();
            this.menuReset = new MenuItem();
            this.menuItem1 = new MenuItem();
            this.menuPassword = new MenuItem();
            this.menuHelp = new MenuItem();
            this.menuAbout = new MenuItem();
            this.statusBar = new StatusBar();
            this.tabControl = new TabControl();
            this.tabPage1 = new TabPage();
            this.pnlCenter1 = new Panel();
            this.chkUserKeyReset = new CheckBox();
            this.lblKeyMode = new Label();
            this.lblKeyId = new Label();
            this.cmbKeyId = new ComboBox();
            this.lblIndex = new Label();
            this.lblVirtualKey = new Label();
            this.btnTrap = new Button();
            this.cmbKeyMode = new ComboBox();
            this.tbxVirtualKey = new TextBox();
            this.nudBuffer = new NumericUpDown();
            this.chkKeybdDeviceSilentRepeat = new CheckBox();
            this.chkKeybdDeviceSilent = new CheckBox();
            this.chkVfNop = new CheckBox();
            this.chkVfNoKeyUp = new CheckBox();
            this.chkVfMenu = new CheckBox();
            this.chkVfControl = new CheckBox();
            this.chkVfShift = new CheckBox();
            this.chkVfNoFixPage = new CheckBox();
            this.chkVfPage = new CheckBox();
            this.tabPage2 = new TabPage();
            this.pnlCenter2 = new Panel();
            this.lblFnKeyLockDescription = new Label();
            this.lblFnKeyDescription = new Label();
            this.chkFnKeyLock = new CheckBox();
            this.chkFnKeyStateFn9 = new CheckBox();
            this.chkFnKeyStateFn8 = new CheckBox();
            this.chkFnKeyStateFn7 = new CheckBox();
            this.chkFnKeyStateFn6 = new CheckBox();
            this.chkFnKeyStateFn5 = new CheckBox();
            this.chkFnKeyStateFn4 = new CheckBox();
            this.chkFnKeyStateFn3 = new CheckBox();
            this.chkFnKeyStateFn2 = new CheckBox();
            this.chkFnKeyStateFn1 = new CheckBox();
            this.chkFnKeyStateFn0 = new CheckBox();
            this.tabPage3 = new TabPage();
            this.pnlCenter3 = new Panel();
            this.lblAlphaKeyDescription = new Label();
            this.chkInputModeAlphaS = new CheckBox();
            this.chkInputModeAlpha = new CheckBox();
            this.chkInputModePhone = new CheckBox();
            this.chkInputModeNumeric = new CheckBox();
            this.tabPage4 = new TabPage();
            this.pnlCenter4 = new Panel();
            this.lblApp = new Label();
            this.lblAppKeysDescription = new Label();
            this.btnAppKeyDelete = new Button();
            this.lblLaunchKey = new Label();
            this.lblAppKeyPath = new Label();
            this.cmbLaunchKey = new ComboBox();
            this.btnAppKeyOpenFile = new Button();
            this.tabPage5 = new TabPage();
            this.panel1 = new Panel();
            this.btnTestClear = new Button();
            this.tbxTest = new TextBox();
            this.lblTestDescription = new Label();
            this.inputPanel = new InputPanel();
            this.tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.pnlCenter1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.pnlCenter2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.pnlCenter3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.pnlCenter4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuCreate);
            this.mainMenu.MenuItems.Add(this.menuMenu);
            // 
            // menuCreate
            // 
            this.menuCreate.Text = "Create";
            this.menuCreate.Click += new EventHandler(this.menuCreate_Click);
            // 
            // menuMenu
            // 
            this.menuMenu.MenuItems.Add(this.menuRemove);
            this.menuMenu.MenuItems.Add(this.menuRemoveAll);
            this.menuMenu.MenuItems.Add(this.menuItem3);
            this.menuMenu.MenuItems.Add(this.menuImport);
            this.menuMenu.MenuItems.Add(this.menuImportFromFile);
            this.menuMenu.MenuItems.Add(this.menuExportToFile);
            this.menuMenu.MenuItems.Add(this.menuItem2);
            this.menuMenu.MenuItems.Add(this.menuEnable);
            this.menuMenu.MenuItems.Add(this.menuDisable);
            this.menuMenu.MenuItems.Add(this.menuReset);
            this.menuMenu.MenuItems.Add(this.menuItem1);
            this.menuMenu.MenuItems.Add(this.menuPassword);
            this.menuMenu.MenuItems.Add(this.menuHelp);
            this.menuMenu.MenuItems.Add(this.menuAbout);
            this.menuMenu.Text = "Menu";
            // 
            // menuRemove
            // 
            this.menuRemove.Text = "Remove";
            this.menuRemove.Click += new EventHandler(this.menuRemove_Click);
            // 
            // menuRemoveAll
            // 
            this.menuRemoveAll.Text = "Remove All";
            this.menuRemoveAll.Click += new EventHandler(this.menuRemoveAll_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // menuImport
            // 
            this.menuImport.Text = "Import";
            this.menuImport.Click += new EventHandler(this.menuImport_Click);
            // 
            // menuImportFromFile
            // 
            this.menuImportFromFile.Text = "Import...";
            this.menuImportFromFile.Click += new EventHandler(this.menuImportFromFile_Click);
            // 
            // menuExportToFile
            // 
            this.menuExportToFile.Text = "Export...";
            this.menuExportToFile.Click += new EventHandler(this.menuExportToFile_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // menuEnable
            // 
            this.menuEnable.Text = "Enable";
            this.menuEnable.Click += new EventHandler(this.menuEnable_Click);
            // 
            // menuDisable
            // 
            this.menuDisable.Text = "Disable";
            this.menuDisable.Click += new EventHandler(this.menuDisable_Click);
            // 
            // menuReset
            // 
            this.menuReset.Text = "Reset";
            this.menuReset.Click += new EventHandler(this.menuReset_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // menuPassword
            // 
            this.menuPassword.Text = "Password";
            this.menuPassword.Click += new EventHandler(this.menuPassword_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.Text = "Help";
            this.menuHelp.Click += new EventHandler(this.menuHelp_Click);
            // 
            // menuAbout
            // 
            this.menuAbout.Text = "About";
            this.menuAbout.Click += new EventHandler(this.menuAbout_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new Point(0, 251);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new Size(238, 24);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Controls.Add(this.tabPage2);
            this.tabControl.Controls.Add(this.tabPage3);
            this.tabControl.Controls.Add(this.tabPage4);
            this.tabControl.Controls.Add(this.tabPage5);
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Location = new Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(238, 251);
            this.tabControl.TabIndex = 1;
            this.tabControl.SelectedIndexChanged += new EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = Color.DarkGray;
            this.tabPage1.Controls.Add(this.pnlCenter1);
            this.tabPage1.Location = new Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new Size(230, 222);
            this.tabPage1.Text = "User Keys";
            // 
            // pnlCenter1
            // 
            this.pnlCenter1.BackColor = Color.DarkGray;
            this.pnlCenter1.Controls.Add(this.chkUserKeyReset);
            this.pnlCenter1.Controls.Add(this.lblKeyMode);
            this.pnlCenter1.Controls.Add(this.lblKeyId);
            this.pnlCenter1.Controls.Add(this.cmbKeyId);
            this.pnlCenter1.Controls.Add(this.lblIndex);
            this.pnlCenter1.Controls.Add(this.lblVirtualKey);
            this.pnlCenter1.Controls.Add(this.btnTrap);
            this.pnlCenter1.Controls.Add(this.cmbKeyMode);
            this.pnlCenter1.Controls.Add(this.tbxVirtualKey);
            this.pnlCenter1.Controls.Add(this.nudBuffer);
            this.pnlCenter1.Controls.Add(this.chkKeybdDeviceSilentRepeat);
            this.pnlCenter1.Controls.Add(this.chkKeybdDeviceSilent);
            this.pnlCenter1.Controls.Add(this.chkVfNop);
            this.pnlCenter1.Controls.Add(this.chkVfNoKeyUp);
            this.pnlCenter1.Controls.Add(this.chkVfMenu);
            this.pnlCenter1.Controls.Add(this.chkVfControl);
            this.pnlCenter1.Controls.Add(this.chkVfShift);
            this.pnlCenter1.Controls.Add(this.chkVfNoFixPage);
            this.pnlCenter1.Controls.Add(this.chkVfPage);
            this.pnlCenter1.Dock = DockStyle.Bottom;
            this.pnlCenter1.Location = new Point(0, 28);
            this.pnlCenter1.Name = "pnlCenter1";
            this.pnlCenter1.Size = new Size(230, 194);
            // 
            // chkUserKeyReset
            // 
            this.chkUserKeyReset.Location = new Point(4, 91);
            this.chkUserKeyReset.Name = "chkUserKeyReset";
            this.chkUserKeyReset.Size = new Size(108, 20);
            this.chkUserKeyReset.TabIndex = 5;
            this.chkUserKeyReset.Text = "Reset Flag";
            this.chkUserKeyReset.Click += new EventHandler(this.chkUserKeyReset_Click);
            // 
            // lblKeyMode
            // 
            this.lblKeyMode.Location = new Point(4, 35);
            this.lblKeyMode.Name = "lblKeyMode";
            this.lblKeyMode.Size = new Size(56, 20);
            this.lblKeyMode.Text = "Mode:";
            // 
            // lblKeyId
            // 
            this.lblKeyId.Location = new Point(4, 11);
            this.lblKeyId.Name = "lblKeyId";
            this.lblKeyId.Size = new Size(56, 20);
            this.lblKeyId.Text = "ID:";
            // 
            // cmbKeyId
            // 
            this.cmbKeyId.Location = new Point(64, 7);
            this.cmbKeyId.Name = "cmbKeyId";
            this.cmbKeyId.Size = new Size(160, 23);
            this.cmbKeyId.TabIndex = 0;
            this.cmbKeyId.SelectedIndexChanged += new EventHandler(this.cmbKeyId_SelectedIndexChanged);
            this.cmbKeyId.KeyDown += new KeyEventHandler(this.cmbKeyId_KeyDown);
            // 
            // lblIndex
            // 
            this.lblIndex.Location = new Point(140, 67);
            this.lblIndex.Name = "lblIndex";
            this.lblIndex.Size = new Size(40, 20);
            this.lblIndex.Text = "Index:";
            // 
            // lblVirtualKey
            // 
            this.lblVirtualKey.Location = new Point(4, 67);
            this.lblVirtualKey.Name = "lblVirtualKey";
            this.lblVirtualKey.Size = new Size(56, 20);
            this.lblVirtualKey.Text = "VK (hex):";
            // 
            // btnTrap
            // 
            this.btnTrap.Location = new Point(100, 63);
            this.btnTrap.Name = "btnTrap";
            this.btnTrap.Size = new Size(32, 24);
            this.btnTrap.TabIndex = 3;
            this.btnTrap.Text = "...";
            this.btnTrap.Click += new EventHandler(this.btnTrap_Click);
            // 
            // cmbKeyMode
            // 
            this.cmbKeyMode.Location = new Point(64, 35);
            this.cmbKeyMode.Name = "cmbKeyMode";
            this.cmbKeyMode.Size = new Size(160, 23);
            this.cmbKeyMode.TabIndex = 1;
            this.cmbKeyMode.SelectedIndexChanged += new EventHandler(this.cmbKeyMode_SelectedIndexChanged);
            // 
            // tbxVirtualKey
            // 
            this.tbxVirtualKey.Location = new Point(64, 63);
            this.tbxVirtualKey.MaxLength = 2;
            this.tbxVirtualKey.Name = "tbxVirtualKey";
            this.tbxVirtualKey.Size = new Size(32, 23);
            this.tbxVirtualKey.TabIndex = 2;
            this.tbxVirtualKey.TextChanged += new EventHandler(this.tbxVirtualKey_TextChanged);
            this.tbxVirtualKey.GotFocus += new EventHandler(this.tbxVirtualKey_GotFocus);
            this.tbxVirtualKey.KeyPress += new KeyPressEventHandler(this.tbxVirtualKey_KeyPress);
            this.tbxVirtualKey.LostFocus += new EventHandler(this.tbxVirtualKey_LostFocus);
            // 
            // nudBuffer
            // 
            this.nudBuffer.Location = new Point(180, 63);
            this.nudBuffer.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.nudBuffer.Name = "nudBuffer";
            this.nudBuffer.Size = new Size(44, 24);
            this.nudBuffer.TabIndex = 4;
            this.nudBuffer.ValueChanged += new EventHandler(this.nudBuffer_ValueChanged);
            // 
            // chkKeybdDeviceSilentRepeat
            // 
            this.chkKeybdDeviceSilentRepeat.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.chkKeybdDeviceSilentRepeat.Location = new Point(116, 171);
            this.chkKeybdDeviceSilentRepeat.Name = "chkKeybdDeviceSilentRepeat";
            this.chkKeybdDeviceSilentRepeat.Size = new Size(108, 20);
            this.chkKeybdDeviceSilentRepeat.TabIndex = 14;
            this.chkKeybdDeviceSilentRepeat.Text = "SILENT_REPEAT";
            this.chkKeybdDeviceSilentRepeat.Click += new EventHandler(this.chkModifier_Click);
            // 
            // chkKeybdDeviceSilent
            // 
            this.chkKeybdDeviceSilent.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.chkKeybdDeviceSilent.Location = new Point(116, 151);
            this.chkKeybdDeviceSilent.Name = "chkKeybdDeviceSilent";
            this.chkKeybdDeviceSilent.Size = new Size(108, 20);
            this.chkKeybdDeviceSilent.TabIndex = 13;
            this.chkKeybdDeviceSilent.Text = "SILENT";
            this.chkKeybdDeviceSilent.Click += new EventHandler(this.chkModifier_Click);
            // 
            // chkVfNop
            // 
            this.chkVfNop.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.chkVfNop.Location = new Point(116, 131);
            this.chkVfNop.Name = "chkVfNop";
            this.chkVfNop.Size = new Size(108, 20);
            this.chkVfNop.TabIndex = 12;
            this.chkVfNop.Text = "NOP";
            this.chkVfNop.Click += new EventHandler(this.chkModifier_Click);
            // 
            // chkVfNoKeyUp
            // 
            this.chkVfNoKeyUp.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.chkVfNoKeyUp.Location = new Point(116, 111);
            this.chkVfNoKeyUp.Name = "chkVfNoKeyUp";
            this.chkVfNoKeyUp.Size = new Size(108, 20);
            this.chkVfNoKeyUp.TabIndex = 11;
            this.chkVfNoKeyUp.Text = "NO_KEY_UP";
            this.chkVfNoKeyUp.Click += new EventHandler(this.chkModifier_Click);
            // 
            // chkVfMenu
            // 
            this.chkVfMenu.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.chkVfMenu.Location = new Point(116, 91);
            this.chkVfMenu.Name = "chkVfMenu";
            this.chkVfMenu.Size = new Size(108, 20);
            this.chkVfMenu.TabIndex = 10;
            this.chkVfMenu.Text = "MENU";
            this.chkVfMenu.Click += new EventHandler(this.chkModifier_Click);
            // 
            // chkVfControl
            // 
            this.chkVfControl.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.chkVfControl.Location = new Point(4, 171);
            this.chkVfControl.Name = "chkVfControl";
            this.chkVfControl.Size = new Size(108, 20);
            this.chkVfControl.TabIndex = 9;
            this.chkVfControl.Text = "CONTROL";
            this.chkVfControl.Click += new EventHandler(this.chkModifier_Click);
            // 
            // chkVfShift
            // 
            this.chkVfShift.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.chkVfShift.Location = new Point(4, 151);
            this.chkVfShift.Name = "chkVfShift";
            this.chkVfShift.Size = new Size(108, 20);
            this.chkVfShift.TabIndex = 8;
            this.chkVfShift.Text = "SHIFT";
            this.chkVfShift.Click += new EventHandler(this.chkModifier_Click);
            // 
            // chkVfNoFixPage
            // 
            this.chkVfNoFixPage.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.chkVfNoFixPage.Location = new Point(4, 131);
            this.chkVfNoFixPage.Name = "chkVfNoFixPage";
            this.chkVfNoFixPage.Size = new Size(108, 20);
            this.chkVfNoFixPage.TabIndex = 7;
            this.chkVfNoFixPage.Text = "NO_FIX_PAGE";
            this.chkVfNoFixPage.Click += new EventHandler(this.chkModifier_Click);
            // 
            // chkVfPage
            // 
            this.chkVfPage.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.chkVfPage.Location = new Point(4, 111);
            this.chkVfPage.Name = "chkVfPage";
            this.chkVfPage.Size = new Size(108, 20);
            this.chkVfPage.TabIndex = 6;
            this.chkVfPage.Text = "PAGE";
            this.chkVfPage.Click += new EventHandler(this.chkModifier_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = Color.DarkGray;
            this.tabPage2.Controls.Add(this.pnlCenter2);
            this.tabPage2.Location = new Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new Size(230, 222);
            this.tabPage2.Text = "Fn Key";
            // 
            // pnlCenter2
            // 
            this.pnlCenter2.BackColor = Color.DarkGray;
            this.pnlCenter2.Controls.Add(this.lblFnKeyLockDescription);
            this.pnlCenter2.Controls.Add(this.lblFnKeyDescription);
            this.pnlCenter2.Controls.Add(this.chkFnKeyLock);
            this.pnlCenter2.Controls.Add(this.chkFnKeyStateFn9);
            this.pnlCenter2.Controls.Add(this.chkFnKeyStateFn8);
            this.pnlCenter2.Controls.Add(this.chkFnKeyStateFn7);
            this.pnlCenter2.Controls.Add(this.chkFnKeyStateFn6);
            this.pnlCenter2.Controls.Add(this.chkFnKeyStateFn5);
            this.pnlCenter2.Controls.Add(this.chkFnKeyStateFn4);
            this.pnlCenter2.Controls.Add(this.chkFnKeyStateFn3);
            this.pnlCenter2.Controls.Add(this.chkFnKeyStateFn2);
            this.pnlCenter2.Controls.Add(this.chkFnKeyStateFn1);
            this.pnlCenter2.Controls.Add(this.chkFnKeyStateFn0);
            this.pnlCenter2.Dock = DockStyle.Bottom;
            this.pnlCenter2.Location = new Point(0, 28);
            this.pnlCenter2.Name = "pnlCenter2";
            this.pnlCenter2.Size = new Size(230, 194);
            // 
            // lblFnKeyLockDescription
            // 
            this.lblFnKeyLockDescription.Location = new Point(4, 60);
            this.lblFnKeyLockDescription.Name = "lblFnKeyLockDescription";
            this.lblFnKeyLockDescription.Size = new Size(220, 20);
            this.lblFnKeyLockDescription.Text = "Prohibit key combinations:";
            // 
            // lblFnKeyDescription
            // 
            this.lblFnKeyDescription.Location = new Point(4, 8);
            this.lblFnKeyDescription.Name = "lblFnKeyDescription";
            this.lblFnKeyDescription.Size = new Size(220, 20);
            this.lblFnKeyDescription.Text = "Prohibit key operation globally:";
            // 
            // chkFnKeyLock
            // 
            this.chkFnKeyLock.Location = new Point(4, 28);
            this.chkFnKeyLock.Name = "chkFnKeyLock";
            this.chkFnKeyLock.Size = new Size(108, 20);
            this.chkFnKeyLock.TabIndex = 0;
            this.chkFnKeyLock.Text = "Lock Fn";
            this.chkFnKeyLock.Click += new EventHandler(this.chkFnKeyLock_Click);
            // 
            // chkFnKeyStateFn9
            // 
            this.chkFnKeyStateFn9.Location = new Point(116, 160);
            this.chkFnKeyStateFn9.Name = "chkFnKeyStateFn9";
            this.chkFnKeyStateFn9.Size = new Size(108, 20);
            this.chkFnKeyStateFn9.TabIndex = 10;
            this.chkFnKeyStateFn9.Text = "Lock Fn + 9";
            this.chkFnKeyStateFn9.Click += new EventHandler(this.chkFnKeyState_Click);
            // 
            // chkFnKeyStateFn8
            // 
            this.chkFnKeyStateFn8.Location = new Point(116, 140);
            this.chkFnKeyStateFn8.Name = "chkFnKeyStateFn8";
            this.chkFnKeyStateFn8.Size = new Size(108, 20);
            this.chkFnKeyStateFn8.TabIndex = 9;
            this.chkFnKeyStateFn8.Text = "Lock Fn + 8";
            this.chkFnKeyStateFn8.Click += new EventHandler(this.chkFnKeyState_Click);
            // 
            // chkFnKeyStateFn7
            // 
            this.chkFnKeyStateFn7.Location = new Point(116, 120);
            this.chkFnKeyStateFn7.Name = "chkFnKeyStateFn7";
            this.chkFnKeyStateFn7.Size = new Size(108, 20);
            this.chkFnKeyStateFn7.TabIndex = 8;
            this.chkFnKeyStateFn7.Text = "Lock Fn + 7";
            this.chkFnKeyStateFn7.Click += new EventHandler(this.chkFnKeyState_Click);
            // 
            // chkFnKeyStateFn6
            // 
            this.chkFnKeyStateFn6.Location = new Point(116, 100);
            this.chkFnKeyStateFn6.Name = "chkFnKeyStateFn6";
            this.chkFnKeyStateFn6.Size = new Size(108, 20);
            this.chkFnKeyStateFn6.TabIndex = 7;
            this.chkFnKeyStateFn6.Text = "Lock Fn + 6";
            this.chkFnKeyStateFn6.Click += new EventHandler(this.chkFnKeyState_Click);
            // 
            // chkFnKeyStateFn5
            // 
            this.chkFnKeyStateFn5.Location = new Point(116, 80);
            this.chkFnKeyStateFn5.Name = "chkFnKeyStateFn5";
            this.chkFnKeyStateFn5.Size = new Size(108, 20);
            this.chkFnKeyStateFn5.TabIndex = 6;
            this.chkFnKeyStateFn5.Text = "Lock Fn + 5";
            this.chkFnKeyStateFn5.Click += new EventHandler(this.chkFnKeyState_Click);
            // 
            // chkFnKeyStateFn4
            // 
            this.chkFnKeyStateFn4.Location = new Point(4, 160);
            this.chkFnKeyStateFn4.Name = "chkFnKeyStateFn4";
            this.chkFnKeyStateFn4.Size = new Size(108, 20);
            this.chkFnKeyStateFn4.TabIndex = 5;
            this.chkFnKeyStateFn4.Text = "Lock Fn + 4";
            this.chkFnKeyStateFn4.Click += new EventHandler(this.chkFnKeyState_Click);
            // 
            // chkFnKeyStateFn3
            // 
            this.chkFnKeyStateFn3.Location = new Point(4, 140);
            this.chkFnKeyStateFn3.Name = "chkFnKeyStateFn3";
            this.chkFnKeyStateFn3.Size = new Size(108, 20);
            this.chkFnKeyStateFn3.TabIndex = 4;
            this.chkFnKeyStateFn3.Text = "Lock Fn + 3";
            this.chkFnKeyStateFn3.Click += new EventHandler(this.chkFnKeyState_Click);
            // 
            // chkFnKeyStateFn2
            // 
            this.chkFnKeyStateFn2.Location = new Point(4, 120);
            this.chkFnKeyStateFn2.Name = "chkFnKeyStateFn2";
            this.chkFnKeyStateFn2.Size = new Size(108, 20);
            this.chkFnKeyStateFn2.TabIndex = 3;
            this.chkFnKeyStateFn2.Text = "Lock Fn + 2";
            this.chkFnKeyStateFn2.Click += new EventHandler(this.chkFnKeyState_Click);
            // 
            // chkFnKeyStateFn1
            // 
            this.chkFnKeyStateFn1.Location = new Point(4, 100);
            this.chkFnKeyStateFn1.Name = "chkFnKeyStateFn1";
            this.chkFnKeyStateFn1.Size = new Size(108, 20);
            this.chkFnKeyStateFn1.TabIndex = 2;
            this.chkFnKeyStateFn1.Text = "Lock Fn + 1";
            this.chkFnKeyStateFn1.Click += new EventHandler(this.chkFnKeyState_Click);
            // 
            // chkFnKeyStateFn0
            // 
            this.chkFnKeyStateFn0.Location = new Point(4, 80);
            this.chkFnKeyStateFn0.Name = "chkFnKeyStateFn0";
            this.chkFnKeyStateFn0.Size = new Size(108, 20);
            this.chkFnKeyStateFn0.TabIndex = 1;
            this.chkFnKeyStateFn0.Text = "Lock Fn + 0";
            this.chkFnKeyStateFn0.Click += new EventHandler(this.chkFnKeyState_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = Color.DarkGray;
            this.tabPage3.Controls.Add(this.pnlCenter3);
            this.tabPage3.Location = new Point(4, 25);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new Size(230, 222);
            this.tabPage3.Text = "Alpha Key";
            // 
            // pnlCenter3
            // 
            this.pnlCenter3.BackColor = Color.DarkGray;
            this.pnlCenter3.Controls.Add(this.lblAlphaKeyDescription);
            this.pnlCenter3.Controls.Add(this.chkInputModeAlphaS);
            this.pnlCenter3.Controls.Add(this.chkInputModeAlpha);
            this.pnlCenter3.Controls.Add(this.chkInputModePhone);
            this.pnlCenter3.Controls.Add(this.chkInputModeNumeric);
            this.pnlCenter3.Dock = DockStyle.Bottom;
            this.pnlCenter3.Location = new Point(0, 28);
            this.pnlCenter3.Name = "pnlCenter3";
            this.pnlCenter3.Size = new Size(230, 194);
            // 
            // lblAlphaKeyDescription
            // 
            this.lblAlphaKeyDescription.Location = new Point(4, 8);
            this.lblAlphaKeyDescription.Name = "lblAlphaKeyDescription";
            this.lblAlphaKeyDescription.Size = new Size(220, 20);
            this.lblAlphaKeyDescription.Text = "Select operation:";
            // 
            // chkInputModeAlphaS
            // 
            this.chkInputModeAlphaS.Location = new Point(4, 68);
            this.chkInputModeAlphaS.Name = "chkInputModeAlphaS";
            this.chkInputModeAlphaS.Size = new Size(220, 20);
            this.chkInputModeAlphaS.TabIndex = 2;
            this.chkInputModeAlphaS.Text = "Alpha S(mall) Mode";
            this.chkInputModeAlphaS.Click += new EventHandler(this.chkInputMode_Click);
            // 
            // chkInputModeAlpha
            // 
            this.chkInputModeAlpha.Location = new Point(4, 48);
            this.chkInputModeAlpha.Name = "chkInputModeAlpha";
            this.chkInputModeAlpha.Size = new Size(220, 20);
            this.chkInputModeAlpha.TabIndex = 1;
            this.chkInputModeAlpha.Text = "Alpha Mode";
            this.chkInputModeAlpha.Click += new EventHandler(this.chkInputMode_Click);
            // 
            // chkInputModePhone
            // 
            this.chkInputModePhone.Location = new Point(4, 88);
            this.chkInputModePhone.Name = "chkInputModePhone";
            this.chkInputModePhone.Size = new Size(220, 20);
            this.chkInputModePhone.TabIndex = 3;
            this.chkInputModePhone.Text = "Phone Mode";
            this.chkInputModePhone.Click += new EventHandler(this.chkInputMode_Click);
            // 
            // chkInputModeNumeric
            // 
            this.chkInputModeNumeric.Location = new Point(4, 28);
            this.chkInputModeNumeric.Name = "chkInputModeNumeric";
            this.chkInputModeNumeric.Size = new Size(220, 20);
            this.chkInputModeNumeric.TabIndex = 0;
            this.chkInputModeNumeric.Text = "Numeric Mode";
            this.chkInputModeNumeric.Click += new EventHandler(this.chkInputMode_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = Color.DarkGray;
            this.tabPage4.Controls.Add(this.pnlCenter4);
            this.tabPage4.Location = new Point(4, 25);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new Size(230, 222);
            this.tabPage4.Text = "App Keys";
            // 
            // pnlCenter4
            // 
            this.pnlCenter4.BackColor = Color.DarkGray;
            this.pnlCenter4.Controls.Add(this.lblApp);
            this.pnlCenter4.Controls.Add(this.lblAppKeysDescription);
            this.pnlCenter4.Controls.Add(this.btnAppKeyDelete);
            this.pnlCenter4.Controls.Add(this.lblLaunchKey);
            this.pnlCenter4.Controls.Add(this.lblAppKeyPath);
            this.pnlCenter4.Controls.Add(this.cmbLaunchKey);
            this.pnlCenter4.Controls.Add(this.btnAppKeyOpenFile);
            this.pnlCenter4.Dock = DockStyle.Bottom;
            this.pnlCenter4.Location = new Point(0, 28);
            this.pnlCenter4.Name = "pnlCenter4";
            this.pnlCenter4.Size = new Size(230, 194);
            // 
            // lblApp
            // 
            this.lblApp.Location = new Point(4, 64);
            this.lblApp.Name = "lblApp";
            this.lblApp.Size = new Size(56, 20);
            this.lblApp.Text = "App:";
            // 
            // lblAppKeysDescription
            // 
            this.lblAppKeysDescription.Location = new Point(4, 8);
            this.lblAppKeysDescription.Name = "lblAppKeysDescription";
            this.lblAppKeysDescription.Size = new Size(220, 20);
            this.lblAppKeysDescription.Text = "Select operation:";
            // 
            // btnAppKeyDelete
            // 
            this.btnAppKeyDelete.Enabled = false;
            this.btnAppKeyDelete.Location = new Point(156, 92);
            this.btnAppKeyDelete.Name = "btnAppKeyDelete";
            this.btnAppKeyDelete.Size = new Size(32, 20);
            this.btnAppKeyDelete.TabIndex = 1;
            this.btnAppKeyDelete.Text = "DEL";
            this.btnAppKeyDelete.Click += new EventHandler(this.btnAppKeyDelete_Click);
            // 
            // lblLaunchKey
            // 
            this.lblLaunchKey.Location = new Point(4, 36);
            this.lblLaunchKey.Name = "lblLaunchKey";
            this.lblLaunchKey.Size = new Size(56, 20);
            this.lblLaunchKey.Text = "Keys:";
            // 
            // lblAppKeyPath
            // 
            this.lblAppKeyPath.BackColor = Color.Silver;
            this.lblAppKeyPath.Location = new Point(64, 64);
            this.lblAppKeyPath.Name = "lblAppKeyPath";
            this.lblAppKeyPath.Size = new Size(160, 20);
            this.lblAppKeyPath.TextChanged += new EventHandler(this.lblAppKeyPath_TextChanged);
            // 
            // cmbLaunchKey
            // 
            this.cmbLaunchKey.Location = new Point(64, 32);
            this.cmbLaunchKey.Name = "cmbLaunchKey";
            this.cmbLaunchKey.Size = new Size(160, 23);
            this.cmbLaunchKey.TabIndex = 0;
            this.cmbLaunchKey.SelectedIndexChanged += new EventHandler(this.cmbLaunchKey_SelectedIndexChanged);
            // 
            // btnAppKeyOpenFile
            // 
            this.btnAppKeyOpenFile.Location = new Point(192, 92);
            this.btnAppKeyOpenFile.Name = "btnAppKeyOpenFile";
            this.btnAppKeyOpenFile.Size = new Size(32, 20);
            this.btnAppKeyOpenFile.TabIndex = 2;
            this.btnAppKeyOpenFile.Text = "...";
            this.btnAppKeyOpenFile.Click += new EventHandler(this.btnAppKeyOpenFile_Click);
            // 
            // tabPage5
            // 
            this.tabPage5.BackColor = Color.DarkGray;
            this.tabPage5.Controls.Add(this.panel1);
            this.tabPage5.Location = new Point(4, 25);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new Size(230, 222);
            this.tabPage5.Text = "Test";
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.DarkGray;
            this.panel1.Controls.Add(this.btnTestClear);
            this.panel1.Controls.Add(this.tbxTest);
            this.panel1.Controls.Add(this.lblTestDescription);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(230, 194);
            // 
            // btnTestClear
            // 
            this.btnTestClear.Enabled = false;
            this.btnTestClear.Location = new Point(192, 60);
            this.btnTestClear.Name = "btnTestClear";
            this.btnTestClear.Size = new Size(32, 20);
            this.btnTestClear.TabIndex = 1;
            this.btnTestClear.Text = "CLR";
            this.btnTestClear.Click += new EventHandler(this.btnTestClear_Click);
            // 
            // tbxTest
            // 
            this.tbxTest.Location = new Point(4, 32);
            this.tbxTest.Name = "tbxTest";
            this.tbxTest.Size = new Size(220, 23);
            this.tbxTest.TabIndex = 0;
            this.tbxTest.TextChanged += new EventHandler(this.tbxTest_TextChanged);
            // 
            // lblTestDescription
            // 
            this.lblTestDescription.Location = new Point(4, 8);
            this.lblTestDescription.Name = "lblTestDescription";
            this.lblTestDescription.Size = new Size(220, 20);
            this.lblTestDescription.Text = "Check current settings here:";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(238, 275);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.statusBar);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "Editor";
            this.Closing += new CancelEventHandler(this.MainForm_Closing);
            this.tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.pnlCenter1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.pnlCenter2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.pnlCenter3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.pnlCenter4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Reads the current CPU mode, then tries to set mode 1. The code treats -1 from these
        /// calls as the result to act on, and remembers the old mode only when both calls return
        /// -1; otherwise cpuMode stays -1. Exceptions from the native calls are ignored.
        /// </summary>
        private void InitializeCpuMode() {
            try {
                int mode = 0;
                // Get current CPU mode
                if (Api.SysGetCPUMode(ref mode) == -1) {
                    if (Api.SysSetCPUMode(1) == -1) {
                        // Remember current CPU mode
                        this.cpuMode = mode;
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Copies model and platform only when SysGetModelName returns -1; the language value it
        /// also returns is not kept. On failure or an exception both fields stay 0, which gives
        /// maximized forms and no trigger swap.
        /// </summary>
        private void InitializeModel() {
            try {
                int model = 0; int nolanguage = 0; int platform = 0;
                if (Api.SysGetModelName(ref model, ref nolanguage, ref platform) == -1) {
                    this.model = model;
                    this.platform = platform;
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Builds keyMappings from virtual key to key id, so cmbKeyId_KeyDown can select a trigger
        /// when it is pressed. It walks cmbKeyId.Items, so it must run after that combo's
        /// DataSource is set. Only the three trigger ids are looked up. The low byte of the first
        /// default key is the virtual key, e.g. 0x1C1 gives 0xC1, and 0 is skipped. A later id with
        /// the same virtual key overwrites an earlier one.
        /// </summary>
        private void InitializeKeyMappings() {
            try {
                // Get all user keys
                int vk = 0;
                // Buffer filled by SysGetDefaultKey; only element 0 is read.
                int[] keys = new int[16];
                KeyId keyId;
                foreach (KeyId keyIdTemp in this.cmbKeyId.Items) {
                    // Try to always represent platform command button with physical command button
                    keyId = keyIdTemp;
                    switch (keyIdTemp) {
                    case KeyId.KEYID_LEFTTRIGGER:
                    case KeyId.KEYID_RIGHTTRIGGER:
                    case KeyId.KEYID_CENTERTRIGGER:
                        if (Api.SysGetDefaultKey((int)keyIdTemp, keys) == -1) {
                            vk = keys[0] & 0xff;
                            if (vk != 0) {
                                // Swap trigger keys exceptionally for DT
                                if (this.model == 10 || this.model == 11) {
                                    // The left trigger's virtual key is stored under the right
                                    // trigger id and the reverse. The center trigger keeps its own
                                    // id.
                                    if (keyIdTemp == KeyId.KEYID_LEFTTRIGGER)
                                        keyId = KeyId.KEYID_RIGHTTRIGGER;
                                    else if (keyIdTemp == KeyId.KEYID_RIGHTTRIGGER)
                                        keyId = KeyId.KEYID_LEFTTRIGGER;
                                }
                                // Remember mapping
                                this.keyMappings[vk] = keyId;
                            }
                        }
                        break;
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Offers to save only when keySettings has entries or its config file exists, and
        /// CompareTo reports a difference from the startup backup. Exceptions are swallowed so they
        /// cannot block closing. The soft keyboard is hidden first so it does not stay over the
        /// message box.
        /// </summary>
        private void MainForm_Closing(object sender, CancelEventArgs e) {
            // Hide Softkeyboard
            this.inputPanel.Enabled = false;
            // Ask for permission to proceed
            if (this.keySettings != null && this.backup != null) {
                try {
                    // If there are any changes
                    if (this.keySettings.Count != 0 || File.Exists(this.keySettings.ConfigFilePath)) {
                        if (this.keySettings.CompareTo(this.backup) != 0)
                            // If the user wants to
                            if (MessageBox.Show(Resources.MsgSave,
                                                Resources.MsgQuestion,
                                                MessageBoxButtons.OKCancel,
                                                MessageBoxIcon.Question,
                                                MessageBoxDefaultButton.Button1) == DialogResult.OK)
                                // Save settings; if that fails, say so and keep the form open with the changes
                                if (!this.keySettings.Save()) {
                                    // Cancelling keeps the form open with the unsaved changes.
                                    // Returning here also skips the CPU mode restore below.
                                    MessageBox.Show(Resources.MsgError);
                                    e.Cancel = true;
                                    return;
                                }
                    }
                    // Restore previous CPU mode
                    Api.SysSetCPUMode(this.cpuMode);
                } catch (Exception) {
                }
            }
        }

        private void StartSplashscreen() {
            try {
                Assembly assembly = Assembly.GetExecutingAssembly();
                AssemblyName name = assembly.GetName();
                // Build copyright string from Assemblyinfo
                string copyright = String.Format("{0} {1}", name.Name, name.Version.ToString());
                if (assembly.IsDefined(typeof(AssemblyCopyrightAttribute), false))
                    copyright += "\r\n" + ((AssemblyCopyrightAttribute)assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0]).Copyright;
                // Show splashscreen
                splashscreen = new SplashForm(name.Name, copyright, 3);
                Application.Run(splashscreen);
            } catch (Exception) {
                StopSplashscreen();
            }
        }

        /// <summary>
        /// Can be called more than once: after the first call the field is null and the body is
        /// skipped. It closes the splash on the splash's own thread via Invoke and waits up to one
        /// second for that thread. A ThreadStateException leads to an abort, and clearing the field
        /// in finally lets the main form paint again.
        /// </summary>
        private void StopSplashscreen() {
            try {
                // Close splashscreen
                if (this.splashscreen != null) {
                    // Invoke marshals the close onto the thread that owns the splash window, as
                    // the window must be touched only from its own thread.
                    this.splashscreen.Invoke(new EventHandler(this.splashscreen.CloseSplashscreen));
                    this.splashscreenThread.Join(1000);
                }
            } catch (ThreadStateException) {
                this.splashscreenThread.Abort();
            } finally {
                this.splashscreen = null;
            }
        }

        /// <summary>
        /// Painting resumes once StopSplashscreen clears the field, so the main form does not draw
        /// behind the splash while the constructor is still filling it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            // Disable main window painting while splashscreen is displayed
            if (splashscreen != null)
                return;
            // Otherwise proceed
            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            // Disable main window painting while splashscreen is displayed
            if (splashscreen != null)
                return;
            // Otherwise proceed
            base.OnPaintBackground(e);
        }

        /// <summary>
        /// Reports whether keySettings already holds the current tab's working key; on the Fn tab
        /// either of its two keys counts. It does nothing until the constructor sets initialized.
        /// On the test tab it clears the bar and moves focus to the test box so key presses land
        /// there.
        /// </summary>
        private void UpdateStatusBar() {
            // Guard
            if (!this.initialized || this.keySettings == null)
                return;
            // Clear statusbar
            if (this.tabControl.SelectedIndex == 4) {
                this.statusBar.Text = "";
                this.tbxTest.Focus();
            } else {
                bool contains = false;
                switch (this.tabControl.SelectedIndex) {
                case 0:
                    contains = this.keySettings.ContainsKey(this.userKey);
                    break;
                case 1:
                    contains = this.keySettings.ContainsKey(this.fnKey) ||
                               this.keySettings.ContainsKey(this.fnKeyLock);
                    break;
                case 2:
                    contains = this.keySettings.ContainsKey(this.alphaKey);
                    break;
                case 3:
                    contains = this.keySettings.ContainsKey(this.appKey);
                    break;
                }
                // Update status bar with result
                if (contains)
                    this.statusBar.Text = Resources.StatusContainsKeyTrue;
                else
                    this.statusBar.Text = Resources.StatusContainsKeyFalse;
            }
        }

        /// <summary>
        /// menuCreate_Click has no case for index 4, so Create is disabled on the test tab. The
        /// status bar is refreshed for the newly shown key.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e) {
            // Update Create menu
            if (this.tabControl.SelectedIndex == 4)
                this.menuCreate.Enabled = false;
            else
                this.menuCreate.Enabled = true;
            // Update statusbar
            this.UpdateStatusBar();
        }

        /// <summary>
        /// Copies the clicked checkbox into the matching input mode flag of the working alpha key.
        /// keySettings is not touched until Create.
        /// </summary>
        private void chkInputMode_Click(object sender, EventArgs e) {
            // Determine target key
            if (sender == this.chkInputModeNumeric)
                this.alphaKey[InputModes.SYS_ENABLE_KEYMODE_NUM] = this.chkInputModeNumeric.Checked;
            else if (sender == this.chkInputModeAlpha)
                this.alphaKey[InputModes.SYS_ENABLE_KEYMODE_ALPHA] = this.chkInputModeAlpha.Checked;
            else if (sender == this.chkInputModeAlphaS)
                this.alphaKey[InputModes.SYS_ENABLE_KEYMODE_ALPHAS] = this.chkInputModeAlphaS.Checked;
            else if (sender == this.chkInputModePhone)
                this.alphaKey[InputModes.SYS_ENABLE_KEYMODE_PHONE] = this.chkInputModePhone.Checked;
        }

        /// <summary>
        /// Lets the user pick an executable, starting at the root folder. On OK, the full path goes
        /// into the working app key and only the file name into the label; the label's TextChanged
        /// then enables the delete button.
        /// </summary>
        private void btnAppKeyOpenFile_Click(object sender, EventArgs e) {
            // Get path from user
            this.fileDialogEx.OpenFile = true;
            this.fileDialogEx.SearchPattern = SearchPatternExecutable;
            this.fileDialogEx.InitialDirectory = InitialDirectoryExecutable;
            if (this.fileDialogEx.ShowDialog() == DialogResult.OK) {
                // Update key
                this.appKey.Path = this.fileDialogEx.FileName;
                // Update label
                this.lblAppKeyPath.Text = Path.GetFileName(this.appKey.Path);
                // Hide Softkeyboard
                this.inputPanel.Enabled = false;
            }
        }

        /// <summary>
        /// Clearing the label also disables the delete button through lblAppKeyPath_TextChanged.
        /// The empty path stays only in the working key until Create stores it.
        /// </summary>
        private void btnAppKeyDelete_Click(object sender, EventArgs e) {
            // Update key
            this.appKey.Path = "";
            // Update label
            this.lblAppKeyPath.Text = "";
        }

        /// <summary>
        /// Loads the app key stored for the newly selected launch key, replacing the working one.
        /// </summary>
        private void cmbLaunchKey_SelectedIndexChanged(object sender, EventArgs e) {
            // Update AppKey
            this.UpdateAppKey();
        }

        /// <summary>
        /// Delete is offered only while a path is shown.
        /// </summary>
        private void lblAppKeyPath_TextChanged(object sender, EventArgs e) {
            // Update button
            this.btnAppKeyDelete.Enabled = this.lblAppKeyPath.Text.Length > 0;
        }

        /// <summary>
        /// Maps each of the ten Fn plus digit checkboxes to its state flag in the working Fn key.
        /// </summary>
        private void chkFnKeyState_Click(object sender, EventArgs e) {
            // Determine key
            if (sender == this.chkFnKeyStateFn0)
                this.fnKey[FnStates.STATE_FN_0] = this.chkFnKeyStateFn0.Checked;
            else if (sender == this.chkFnKeyStateFn1)
                this.fnKey[FnStates.STATE_FN_1] = this.chkFnKeyStateFn1.Checked;
            else if (sender == this.chkFnKeyStateFn2)
                this.fnKey[FnStates.STATE_FN_2] = this.chkFnKeyStateFn2.Checked;
            else if (sender == this.chkFnKeyStateFn3)
                this.fnKey[FnStates.STATE_FN_3] = this.chkFnKeyStateFn3.Checked;
            else if (sender == this.chkFnKeyStateFn4)
                this.fnKey[FnStates.STATE_FN_4] = this.chkFnKeyStateFn4.Checked;
            else if (sender == this.chkFnKeyStateFn5)
                this.fnKey[FnStates.STATE_FN_5] = this.chkFnKeyStateFn5.Checked;
            else if (sender == this.chkFnKeyStateFn6)
                this.fnKey[FnStates.STATE_FN_6] = this.chkFnKeyStateFn6.Checked;
            else if (sender == this.chkFnKeyStateFn7)
                this.fnKey[FnStates.STATE_FN_7] = this.chkFnKeyStateFn7.Checked;
            else if (sender == this.chkFnKeyStateFn8)
                this.fnKey[FnStates.STATE_FN_8] = this.chkFnKeyStateFn8.Checked;
            else if (sender == this.chkFnKeyStateFn9)
                this.fnKey[FnStates.STATE_FN_9] = this.chkFnKeyStateFn9.Checked;
        }

        private void chkFnKeyLock_Click(object sender, EventArgs e) {
            // Determine key
            if (sender == this.chkFnKeyLock)
                this.fnKeyLock.Locked = this.chkFnKeyLock.Checked;
        }

        /// <summary>
        /// Accepts only hex digits and backspace. Together with MaxLength 2, typed input stays in
        /// the range 00 to ff, which fits the byte parsed in tbxVirtualKey_TextChanged.
        /// </summary>
        private void tbxVirtualKey_KeyPress(object sender, KeyPressEventArgs e) {
            e.Handled = !"0123456789abcdefABCDEF\b".Contains(e.KeyChar.ToString());
        }

        /// <summary>
        /// Parses the box as hex into the virtual key of the buffer slot chosen in nudBuffer, e.g.
        /// "1b" gives 27, then shows the key's name. Empty text leaves the stored key unchanged,
        /// and a parse error is ignored. Text set by PopulateUserKey or btnTrap_Click also runs
        /// this handler.
        /// </summary>
        private void tbxVirtualKey_TextChanged(object sender, EventArgs e) {
            // Guard
            if (this.tbxVirtualKey.Text.Length > 0) {
                try {
                    KeyData data = this.userKey[(int)this.nudBuffer.Value];
                    // The slot is read, changed and then written back through the indexer, so
                    // other data in the slot is kept.
                    data.VirtualKey = byte.Parse(this.tbxVirtualKey.Text, NumberStyles.HexNumber);
                    this.userKey[(int)this.nudBuffer.Value] = data;
                    this.statusBar.Text = GetCurrentKeyName();
                } catch (Exception) {
                }
            }
        }

        /// <summary>
        /// While the box has focus, the bar shows the name of the typed key. LostFocus puts the
        /// contains status back.
        /// </summary>
        private void tbxVirtualKey_GotFocus(object sender, EventArgs e) {
            // Update statusbar
            this.statusBar.Text = GetCurrentKeyName();
        }

        private void tbxVirtualKey_LostFocus(object sender, EventArgs e) {
            // Update statusbar
            this.UpdateStatusBar();
        }

        /// <summary>
        /// The key id and the key mode together pick the user key, so a change in either combo
        /// reloads it.
        /// </summary>
        private void cmbKeyId_SelectedIndexChanged(object sender, EventArgs e) {
            // Update user key
            this.UpdateUserKey();
        }

        private void cmbKeyMode_SelectedIndexChanged(object sender, EventArgs e) {
            // Update user key
            this.UpdateUserKey();
        }

        /// <summary>
        /// Switching slot refreshes the VK box and the flags from another slot of the same working
        /// key. Nothing is loaded from keySettings.
        /// </summary>
        private void nudBuffer_ValueChanged(object sender, EventArgs e) {
            // Update checkboxes
            this.PopulateUserKey();
        }

        /// <summary>
        /// Sets the modifier flag of the clicked checkbox in the current buffer slot, then writes
        /// the slot back. Any other sender writes the slot back unchanged. btnTrap_Click calls this
        /// directly.
        /// </summary>
        private void chkModifier_Click(object sender, EventArgs e) {
            // Get the data
            KeyData data = this.userKey[(int)this.nudBuffer.Value];
            // Determine the key
            if (sender == this.chkVfPage)
                // Update flag
                data[KeyModifiers.VF_PAGE] = this.chkVfPage.Checked;
            else if (sender == this.chkVfNoFixPage)
                // Update flag
                data[KeyModifiers.VF_NO_FIX_PAGE] = this.chkVfNoFixPage.Checked;
            else if (sender == this.chkVfShift)
                // Update flag
                data[KeyModifiers.VF_SHIFT] = this.chkVfShift.Checked;
            else if (sender == this.chkVfControl)
                // Update flag
                data[KeyModifiers.VF_CONTROL] = this.chkVfControl.Checked;
            else if (sender == this.chkVfMenu)
                // Update flag
                data[KeyModifiers.VF_MENU] = this.chkVfMenu.Checked;
            else if (sender == this.chkVfNoKeyUp)
                // Update flag
                data[KeyModifiers.VF_NO_KEY_UP] = this.chkVfNoKeyUp.Checked;
            else if (sender == this.chkVfNop)
                // Update flag
                data[KeyModifiers.VF_NOP] = this.chkVfNop.Checked;
            else if (sender == this.chkKeybdDeviceSilent)
                // Update flag
                data[KeyModifiers.KEYBD_DEVICE_SILENT] = this.chkKeybdDeviceSilent.Checked;
            else if (sender == this.chkKeybdDeviceSilentRepeat)
                // Update flag
                data[KeyModifiers.KEYBD_DEVICE_SILENT_REPEAT] = this.chkKeybdDeviceSilentRepeat.Checked;
            // Update data
            this.userKey[(int)this.nudBuffer.Value] = data;
        }

        /// <summary>
        /// The reset flag belongs to the user key as a whole, not to a buffer slot.
        /// </summary>
        private void chkUserKeyReset_Click(object sender, EventArgs e) {
            this.userKey.Reset = this.chkUserKeyReset.Checked;
        }

        /// <summary>
        /// Shows TrapForm to capture a key. On OK, the key code goes into the VK box as two hex
        /// digits, e.g. Keys.A (65) becomes "41", and its Control and Shift state fills the two
        /// checkboxes.
        /// </summary>
        private void btnTrap_Click(object sender, EventArgs e) {
            // Hide Softkeyboard
            this.inputPanel.Enabled = false;
            // Trap key
            if (this.trapForm.ShowDialog() == DialogResult.OK) {
                Keys key = this.trapForm.SelectedKey;
                // Update fields
                this.tbxVirtualKey.Text = ((int)key).ToString("x2");
                this.chkVfControl.Checked = this.trapForm.Control;
                this.chkVfShift.Checked = this.trapForm.Shift;
                // Setting the textbox's text updates the virtual key; the flags
                // go into the user key as a click on their check boxes does
                this.chkModifier_Click(this.chkVfControl, e);
                this.chkModifier_Click(this.chkVfShift, e);
            }
            // Hide Softkeyboard
            this.inputPanel.Enabled = false;
        }

        /// <summary>
        /// Returns the Keys enum name for the hex in the VK box, e.g. "41" gives "A". Empty text,
        /// 0, a value not defined in Keys, or a parse error all give an empty string.
        /// </summary>
        private String GetCurrentKeyName() {
            string name = "";
            try {
                if (this.tbxVirtualKey.Text != "") {
                    int vk = int.Parse(this.tbxVirtualKey.Text, NumberStyles.HexNumber);
                    if (vk != 0 && Enum.IsDefined(typeof(Keys), vk))
                        name = ((Keys)vk).ToString();
                }
            } catch (Exception) {
            }
            return name;
        }

        /// <summary>
        /// A physical trigger pressed while the key id combo has focus selects the id stored for
        /// its virtual key and is marked handled. The new SelectedItem then loads that user key;
        /// other keys keep their normal behaviour.
        /// </summary>
        private void cmbKeyId_KeyDown(object sender, KeyEventArgs e) {
            // Try to find a valid mapping for the key pressed
            KeyId keyId;
            if (e.KeyValue != 0 && this.keyMappings.TryGetValue(e.KeyValue, out keyId)) {
                // Update cmbKeyId
                this.cmbKeyId.SelectedItem = keyId;
                // Mark key as handled
                e.Handled = true;
            }
        }

        /// <summary>
        /// Populate methods only copy key state into controls. The checkboxes listen to Click, so
        /// setting Checked here does not write back into the key.
        /// </summary>
        private void PopulateAlphaKey() {
            this.chkInputModeNumeric.Checked = this.alphaKey[InputModes.SYS_ENABLE_KEYMODE_NUM];
            this.chkInputModeAlpha.Checked = this.alphaKey[InputModes.SYS_ENABLE_KEYMODE_ALPHA];
            this.chkInputModeAlphaS.Checked = this.alphaKey[InputModes.SYS_ENABLE_KEYMODE_ALPHAS];
            this.chkInputModePhone.Checked = this.alphaKey[InputModes.SYS_ENABLE_KEYMODE_PHONE];
        }

        /// <summary>
        /// Shows only the file name. An empty path gives an empty label, which disables delete.
        /// </summary>
        private void PopulateAppKey() {
            this.lblAppKeyPath.Text = Path.GetFileName(this.appKey.Path);
        }

        private void PopulateFnKey() {
            this.chkFnKeyStateFn0.Checked = this.fnKey[FnStates.STATE_FN_0];
            this.chkFnKeyStateFn1.Checked = this.fnKey[FnStates.STATE_FN_1];
            this.chkFnKeyStateFn2.Checked = this.fnKey[FnStates.STATE_FN_2];
            this.chkFnKeyStateFn3.Checked = this.fnKey[FnStates.STATE_FN_3];
            this.chkFnKeyStateFn4.Checked = this.fnKey[FnStates.STATE_FN_4];
            this.chkFnKeyStateFn5.Checked = this.fnKey[FnStates.STATE_FN_5];
            this.chkFnKeyStateFn6.Checked = this.fnKey[FnStates.STATE_FN_6];
            this.chkFnKeyStateFn7.Checked = this.fnKey[FnStates.STATE_FN_7];
            this.chkFnKeyStateFn8.Checked = this.fnKey[FnStates.STATE_FN_8];
            this.chkFnKeyStateFn9.Checked = this.fnKey[FnStates.STATE_FN_9];
        }

        private void PopulateFnKeyLock() {
            this.chkFnKeyLock.Checked = this.fnKeyLock.Locked;
        }

        /// <summary>
        /// Refreshes the user key tab for the slot chosen in nudBuffer. Setting the VK box text
        /// runs tbxVirtualKey_TextChanged, which stores the same value back into the slot.
        /// </summary>
        private void PopulateUserKey() {
            // Enable or disable some flags
            if ((int)this.nudBuffer.Value == 0) { // First collumn
                this.chkVfPage.Enabled = true;
                this.chkVfNoFixPage.Enabled = true;
            } else {
                this.chkVfPage.Enabled = false;
                this.chkVfNoFixPage.Enabled = false;
            }
            this.chkUserKeyReset.Checked = this.userKey.Reset;
            // Update key
            this.tbxVirtualKey.Text = string.Format("{0:x2}", this.userKey[(int)this.nudBuffer.Value].VirtualKey);
            this.chkVfPage.Checked = this.userKey[(int)this.nudBuffer.Value][KeyModifiers.VF_PAGE];
            this.chkVfNoFixPage.Checked = this.userKey[(int)this.nudBuffer.Value][KeyModifiers.VF_NO_FIX_PAGE];
            this.chkVfShift.Checked = this.userKey[(int)this.nudBuffer.Value][KeyModifiers.VF_SHIFT];
            this.chkVfControl.Checked = this.userKey[(int)this.nudBuffer.Value][KeyModifiers.VF_CONTROL];
            this.chkVfMenu.Checked = this.userKey[(int)this.nudBuffer.Value][KeyModifiers.VF_MENU];
            this.chkVfNoKeyUp.Checked = this.userKey[(int)this.nudBuffer.Value][KeyModifiers.VF_NO_KEY_UP];
            this.chkVfNop.Checked = this.userKey[(int)this.nudBuffer.Value][KeyModifiers.VF_NOP];
            this.chkKeybdDeviceSilent.Checked = this.userKey[(int)this.nudBuffer.Value][KeyModifiers.KEYBD_DEVICE_SILENT];
            this.chkKeybdDeviceSilentRepeat.Checked = this.userKey[(int)this.nudBuffer.Value][KeyModifiers.KEYBD_DEVICE_SILENT_REPEAT];
        }

        /// <summary>
        /// Each Update method asks keySettings for the key matching the current selection. Only if
        /// it returns a different instance from the working one does it adopt it and refresh the
        /// controls and the status bar. Errors are ignored, leaving the previous key in place.
        /// </summary>
        private void UpdateAlphaKey() {
            // Try to update alpha key settings
            try {
                // Guard
                if (this.keySettings != null) {
                    // Query registry
                    AlphaKey alpha = this.keySettings.GetAlphaKey();
                    // Need update?
                    if (!ReferenceEquals(this.alphaKey, alpha)) {
                        // Update key settings & populate fields
                        this.alphaKey = alpha;
                        this.PopulateAlphaKey();
                        // Update statusbar
                        this.UpdateStatusBar();
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// The selected launch key decides which app key keySettings returns. Nothing happens while
        /// no item is selected or the settings are not loaded.
        /// </summary>
        private void UpdateAppKey() {
            // Try to update app key settings
            try {
                // Alternative to SelectedIndex
                object item = this.cmbLaunchKey.SelectedItem;
                // Guard
                if (item != null && this.keySettings != null) {
                    // Query registry
                    AppKey app = this.keySettings.GetAppKey((LaunchKey)item);
                    // Need update?
                    if (!ReferenceEquals(this.appKey, app)) {
                        // Update key settings & populate fields
                        this.appKey = app;
                        this.PopulateAppKey();
                        // Update statusbar
                        this.UpdateStatusBar();
                    }
                }
            } catch (Exception) {
            }
        }

        private void UpdateFnKey() {
            // Try to update fn key settings
            try {
                // Guard
                if (this.keySettings != null) {
                    // Query registry
                    FnKey fn = this.keySettings.GetFnKey();
                    // Need update?
                    if (!ReferenceEquals(this.fnKey, fn)) {
                        // Update key settings & populate fields
                        this.fnKey = fn;
                        this.PopulateFnKey();
                        // Update statusbar
                        this.UpdateStatusBar();
                    }
                }
            } catch (Exception) {
            }
        }

        private void UpdateFnKeyLock() {
            // Try to update fn key lock settings
            try {
                // Guard
                if (this.keySettings != null) {
                    // Query registry
                    FnKeyLock fnl = this.keySettings.GetFnKeyLock();
                    // Need update?
                    if (!ReferenceEquals(this.fnKeyLock, fnl)) {
                        // Update key settings & populate fields
                        this.fnKeyLock = fnl;
                        this.PopulateFnKeyLock();
                        // Update statusbar
                        this.UpdateStatusBar();
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Both combos need a selection, and the id and mode together decide which user key
        /// keySettings returns.
        /// </summary>
        private void UpdateUserKey() {
            // Try to update user key settings
            try {

                // Alternative to SelectedIndex
                object itemKey = this.cmbKeyId.SelectedItem;
                object itemMode = this.cmbKeyMode.SelectedItem;
                // Guard
                if (itemKey != null && itemMode != null && this.keySettings != null) {
                    // Query registry
                    UserKey user = this.keySettings.GetUserKey((KeyId)itemKey, (KeyMode)itemMode);
                    // Need update?
                    if (!ReferenceEquals(this.userKey, user)) {
                        // Update key settings & populate fields
                        this.userKey = user;
                        this.PopulateUserKey();
                        // Update statusbar
                        this.UpdateStatusBar();
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Reloads every tab's working key after bulk changes such as import or remove all.
        /// </summary>
        private void UpdateAllKeys() {
            this.UpdateAlphaKey();
            this.UpdateAppKey();
            this.UpdateFnKey();
            this.UpdateFnKeyLock();
            this.UpdateUserKey();
        }

        /// <summary>
        /// Stores the current tab's working key in keySettings; on the Fn tab both the lock key and
        /// the state key are stored. The status bar then shows the new contains state.
        /// </summary>
        private void menuCreate_Click(object sender, EventArgs e) {
            switch (this.tabControl.SelectedIndex) {
            case 0: // User Keys
                this.keySettings.SetUserKey(this.userKey);
                break;
            case 1: // Fn keys
                this.keySettings.SetFnKeyLock(this.fnKeyLock);
                this.keySettings.SetFnKey(this.fnKey);
                break;
            case 2: // AlphaKey
                this.keySettings.SetAlphaKey(this.alphaKey);
                break;
            case 3: // AppKey
                this.keySettings.SetAppKey(this.appKey);
                break;
            }
            // Update statusbar
            this.UpdateStatusBar();
        }

        /// <summary>
        /// Removes the current tab's working key from keySettings. The tab is then reloaded so the
        /// controls show whatever keySettings now returns for that selection. The test tab does
        /// nothing.
        /// </summary>
        private void menuRemove_Click(object sender, EventArgs e) {
            switch (this.tabControl.SelectedIndex) {
            case 0: // User Keys
                this.keySettings.RemoveUserKey(this.userKey);
                this.UpdateUserKey();
                break;
            case 1: // Fn key
                this.keySettings.RemoveFnKeyLock(this.fnKeyLock);
                this.keySettings.RemoveFnKey(this.fnKey);
                this.UpdateFnKey();
                this.UpdateFnKeyLock();
                break;
            case 2: // Alpha key
                this.keySettings.RemoveAlphaKey(this.alphaKey);
                this.UpdateAlphaKey();
                break;
            case 3: // App key
                this.keySettings.RemoveAppKey(this.appKey);
                this.UpdateAppKey();
                break;
            default: // Test
                return;
            }
        }

        /// <summary>
        /// Clears all entries after confirmation, with Cancel as the default button. The tabs are
        /// reloaded in finally even if RemoveAll throws. An empty collection only shows a message.
        /// </summary>
        private void menuRemoveAll_Click(object sender, EventArgs e) {
            // Guard
            if (this.keySettings.Count > 0) {
                // Ask for permission to proceed
                if (MessageBox.Show(Resources.MsgRemove,
                                    Resources.MsgWarning,
                                    MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Exclamation,
                                    MessageBoxDefaultButton.Button2) == DialogResult.OK) {
                    try {
                        // Show that we are busy
                        Cursor.Current = Cursors.WaitCursor;
                        // Clear list
                        this.keySettings.RemoveAll();
                    } catch (Exception) {
                    } finally {
                        // Update GUI
                        this.UpdateAllKeys();
                        // Show that we are done
                        Cursor.Current = Cursors.Default;
                    }
                }
            } else
                MessageBox.Show(Resources.MsgNoEntries);
        }

        /// <summary>
        /// After confirmation, fills keySettings through Fill and reports the resulting count.
        /// Errors are swallowed and the tabs reload in any case.
        /// </summary>
        private void menuImport_Click(object sender, EventArgs e) {
            // Ask for permission to proceed
            if (MessageBox.Show(Resources.MsgImport,
                                Resources.MsgWarning,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Exclamation,
                                MessageBoxDefaultButton.Button2) == DialogResult.OK) {
                try {
                    // Show that we are busy
                    Cursor.Current = Cursors.WaitCursor;
                    // Import keys
                    this.keySettings.Fill();
                    MessageBox.Show(String.Format(Resources.MsgImported, this.keySettings.Count));
                } catch (Exception) {
                } finally {
                    // Update GUI
                    this.UpdateAllKeys();
                    // Show that we are done
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Imports a settings file chosen under InitialDirectoryConfig and filtered to "*.kbd". A
        /// false return from Import shows the error message, and all tabs reload afterwards.
        /// </summary>
        private void menuImportFromFile_Click(object sender, EventArgs e) {
            // Get path from user
            this.inputPanel.Enabled = false;
            this.fileDialogEx.OpenFile = true;
            this.fileDialogEx.SearchPattern = String.Format("*{0}", Path.GetExtension(ConfigFileName));
            this.fileDialogEx.InitialDirectory = InitialDirectoryConfig;
            if (this.fileDialogEx.ShowDialog() == DialogResult.OK) {
                try {
                    // Show that we are busy
                    Cursor.Current = Cursors.WaitCursor;
                    // Ask for permission to proceed
                    if (this.keySettings.Import(this.fileDialogEx.FileName))
                        // Inform user
                        MessageBox.Show(String.Format(Resources.MsgImported, this.keySettings.Count));
                    else
                        // Inform user
                        MessageBox.Show(Resources.MsgError);
                    // Hide Softkeyboard
                    this.inputPanel.Enabled = false;
                } catch (Exception) {
                } finally {
                    // Update GUI
                    this.UpdateAllKeys();
                    // Show that we are done
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Exports only when there are entries. The chosen name gets the settings extension forced
        /// onto it, e.g. "\My Documents\keys.txt" becomes "\My Documents\keys.kbd". An existing
        /// file is overwritten only after confirmation.
        /// </summary>
        private void menuExportToFile_Click(object sender, EventArgs e) {
            this.inputPanel.Enabled = false;
            // Guard
            if (this.keySettings.Count > 0) {
                // Get path from user
                this.fileDialogEx.OpenFile = false;
                this.fileDialogEx.SearchPattern = String.Format("*{0}", Path.GetExtension(ConfigFileName));
                this.fileDialogEx.InitialDirectory = InitialDirectoryConfig;
                if (this.fileDialogEx.ShowDialog() == DialogResult.OK) {
                    try {
                        // Show that we are busy
                        Cursor.Current = Cursors.WaitCursor;
                        // Ensure right extension
                        string fileName = Path.ChangeExtension(this.fileDialogEx.FileName, Path.GetExtension(ConfigFileName));
                        // Overwrite if it exists?
                        if (!File.Exists(fileName) || MessageBox.Show(Resources.MsgFileExists,
                                                           Resources.MsgWarning,
                                                           MessageBoxButtons.OKCancel,
                                                           MessageBoxIcon.Exclamation,
                                                           MessageBoxDefaultButton.Button2) == DialogResult.OK) {
                            // Write to file
                            if (this.keySettings.Export(fileName))
                                // Inform user
                                MessageBox.Show(String.Format(Resources.MsgExported, this.keySettings.Count));
                            else
                                // Inform user
                                MessageBox.Show(Resources.MsgError);
                        }
                    } catch (Exception) {
                    } finally {
                        // Show that we are done
                        Cursor.Current = Cursors.Default;
                    }
                }
                // Hide Softkeyboard
                this.inputPanel.Enabled = false;
            } else
                MessageBox.Show(Resources.MsgNoEntries);
        }

        /// <summary>
        /// Writes the settings, then enables user keys. EnableUserKeys(true) runs whatever Write
        /// returned; only the message depends on Write's result.
        /// </summary>
        private void menuEnable_Click(object sender, EventArgs e) {
            // Guard
            if (this.keySettings.Count > 0) {
                // Ask for permission to proceed
                if (MessageBox.Show(Resources.MsgEnable,
                                    Resources.MsgQuestion,
                                    MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button1) == DialogResult.OK) {
                    try {
                        // Show that we are busy
                        Cursor.Current = Cursors.WaitCursor;
                        // Write to registry
                        bool retVal = this.keySettings.Write();
                        KeySettings.EnableUserKeys(true);
                        if (retVal)
                            MessageBox.Show(Resources.MsgEnableSuccess);
                        else
                            MessageBox.Show(Resources.MsgEnableError);
                    } catch (Exception) {
                    } finally {
                        // Show that we are done
                        Cursor.Current = Cursors.Default;
                    }
                }
            } else
                MessageBox.Show(Resources.MsgNoEntries);
        }

        /// <summary>
        /// Works on a clone, so the edited settings stay untouched. Write(true) is called on the
        /// clone, then user keys are switched on and then off. The message reflects Write's result.
        /// </summary>
        private void menuDisable_Click(object sender, EventArgs e) {
            // Guard
            if (this.keySettings.Count > 0) {
                // Ask for permission to proceed
                if (MessageBox.Show(Resources.MsgDisable,
                                    Resources.MsgWarning,
                                    MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Exclamation,
                                    MessageBoxDefaultButton.Button2) == DialogResult.OK) {
                    try {
                        // Show that we are busy
                        Cursor.Current = Cursors.WaitCursor;
                        // Create new objects
                        KeySettings defaultKeys = (KeySettings)this.keySettings.Clone();
                        // Write empty list to registry
                        bool retVal = defaultKeys.Write(true);
                        KeySettings.EnableUserKeys(true);
                        KeySettings.EnableUserKeys(false);
                        if (retVal)
                            MessageBox.Show(Resources.MsgDisableSucces);
                        else
                            MessageBox.Show(Resources.MsgDisableError);
                    } catch (Exception) {
                    } finally {
                        // Show that we are done
                        Cursor.Current = Cursors.Default;
                    }
                }
            } else
                MessageBox.Show(Resources.MsgNoEntries);
        }

        /// <summary>
        /// Unlike Disable, this builds a fresh KeySettings filled through Fill instead of cloning
        /// the edited one. It then calls Write(true) and switches user keys on and off. It runs
        /// even when the editor holds no entries.
        /// </summary>
        private void menuReset_Click(object sender, EventArgs e) {
            // Ask for permission to proceed
            if (MessageBox.Show(Resources.MsgReset,
                                Resources.MsgWarning,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Exclamation,
                                MessageBoxDefaultButton.Button2) == DialogResult.OK) {
                try {
                    // Show that we are busy
                    Cursor.Current = Cursors.WaitCursor;
                    // Create new objects
                    KeySettings defaultKeys = new KeySettings();
                    // Query current values from registry
                    defaultKeys.Fill();
                    // Write empty list to registry
                    bool retVal = defaultKeys.Write(true);
                    KeySettings.EnableUserKeys(true);
                    KeySettings.EnableUserKeys(false);
                    if (retVal)
                        MessageBox.Show(Resources.MsgResetSuccess);
                    else
                        MessageBox.Show(Resources.MsgResetError);
                } catch (Exception) {
                } finally {
                    // Show that we are done
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Shows only the major and minor parts of the assembly version.
        /// </summary>
        private void menuAbout_Click(object sender, EventArgs e) {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            MessageBox.Show(String.Format(Resources.VersionInfo, version.Major, version.Minor));
        }

        /// <summary>
        /// Changes the admin password in two steps. Unless the current password is empty, the user
        /// must first enter it in the dialog with Confirm false. A dialog with Confirm true, preset
        /// with the current password, then takes the new one. Any exception sounds the alert
        /// buzzer.
        /// </summary>
        private void menuPassword_Click(object sender, EventArgs e) {
            try {
                this.passwordForm.Confirm = false;
                if (this.password.Equals("") || (this.passwordForm.ShowDialog() == DialogResult.OK && this.password.Equals(this.passwordForm.Password))) {
                    this.passwordForm.Confirm = true;
                    this.passwordForm.Password = this.password;
                    // The registry is written only when the new password differs from the current
                    // one; cancelling or re-entering the same text changes nothing.
                    if (this.passwordForm.ShowDialog() == DialogResult.OK && !this.password.Equals(this.passwordForm.Password)) {
                        this.password = this.passwordForm.Password;
                        // An empty new password is stored as an empty string, which turns off the
                        // prompts at startup and here.
                        Registry.SetValue(RegKey, RegValueAdmin, this.password, RegistryValueKind.String);
                        if (this.password.Length == 0)
                            MessageBox.Show(Resources.MsgPasswordDeleted);
                        else
                            MessageBox.Show(Resources.MsgNewPasswordSaved);
                    }
                }
                this.inputPanel.Enabled = false;
            } catch (Exception) {
                this.Beep(true);
            }
        }

        private void menuHelp_Click(object sender, EventArgs e) {
            this.inputPanel.Enabled = false;
            this.helpForm.ShowDialog();
        }

        /// <summary>
        /// Clear is offered only while there is test text.
        /// </summary>
        private void tbxTest_TextChanged(object sender, EventArgs e) {
            // Guard
            this.btnTestClear.Enabled = this.tbxTest.Text.Length > 0;
        }

        /// <summary>
        /// Focus returns to the box so the next key press can be tested at once.
        /// </summary>
        private void btnTestClear_Click(object sender, EventArgs e) {
            // Discard text
            this.tbxTest.Text = "";
            this.tbxTest.Focus();
        }

        /// <summary>
        /// Non-alert sound. It passes a different first argument to SysPlayBuzzer than the alert
        /// does.
        /// </summary>
        private void Beep() {
            Beep(false);
        }

        /// <summary>
        /// Errors from the buzzer call are ignored, so a failing native call does not escape into
        /// the menu handlers that use it.
        /// </summary>
        private void Beep(bool alert) {
            try {
                if (alert)
                    Api.SysPlayBuzzer(1, 0, 0);
                else
                    Api.SysPlayBuzzer(3, 0, 0);
            } catch (Exception) {
            }
        }
    }
}

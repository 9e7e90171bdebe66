/*
 * Each test builds the program's forms or the keyboard classes, acts on them as a user would and
 * then checks the list, the device state or the files. Modal steps go through Driver.Then, whose
 * actions run on timer ticks while ShowDialog, MessageBox.Show or the MainForm constructor is
 * blocking, so the actions are listed in the order the dialogs appear. Several tests that write to
 * the device start from Driver.ResetDevice, because the device keeps one state for the whole
 * process and the tests run one after another. Files beside the program, registry values and
 * temporary folders are removed in finally blocks.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calib.SystemLibNet;
using CalmeRel.Samples.Keyboard;
using Microsoft.Win32;
using Xunit;

namespace KeybdEdit.Tests {
    /// <summary>
    /// One test a job of shared/JOBS.md, through the program's forms and key classes.
    /// </summary>
    public class JobTests {
        /// <summary>
        /// Registry path under HKEY_LOCAL_MACHINE whose Admin value makes the MainForm constructor
        /// ask for a password; the AdminPassword test creates the value and removes it again.
        /// </summary>
        private const string AdminKey = @"SOFTWARE\Dordario\KeybdConfig";

        [Fact]
        public void Start_OpensFiveTabsWithTheListBesideTheProgram() {
            // The list file the form reads at start: the supported version header followed by one
            // numeric-mode user key for KEYID_0.
            File.WriteAllLines(Driver.ConfigFile, new string[] { "Version 1.00", new UserKey(KeyId.KEYID_0, KeyMode.KEY_MODE_NUM).ToString() });
            try {
                using (MainForm form = new MainForm()) {
                    Assert.False(form.IsDisposed);
                    Assert.Equal(new string[] { "User Keys", "Function", "Alpha", "Applications", "Test" },
                        Driver.Field<TabControl>(form, "tabControl").TabPages.Cast<TabPage>().Select(page => page.Text));
                    Assert.Equal("Key Id:", Driver.Field<Label>(form, "lblKeyId").Text);
                    Assert.Equal("Yes", Driver.Field<StatusBar>(form, "statusBar").Text);
                }
            } finally {
                // Deleted in finally so no later test finds a list file it did not write itself.
                File.Delete(Driver.ConfigFile);
            }
        }

        [Fact]
        public void AdminPassword_EndsTheProgramUnlessItIsGiven() {
            // With an Admin value present, constructing MainForm opens a PasswordForm and blocks
            // until a Driver step closes it.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(AdminKey))
                key.SetValue("Admin", "1234");
            try {
                // A wrong entry makes the constructor dispose the form, which is the case
                // Program.Main checks before calling Application.Run.
                using (Driver.Then(() => Enter("4321")))
                    Assert.True(new MainForm().IsDisposed);
                using (Driver.Then(() => Enter("1234")))
                using (MainForm form = new MainForm())
                    Assert.False(form.IsDisposed);
            } finally {
                // Passing false to DeleteValue means no exception when the value is already gone,
                // and the finally block lets other tests construct MainForm with no one there to
                // answer a prompt.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(AdminKey))
                    key.DeleteValue("Admin", false);
            }
        }

        /// <summary>
        /// Runs as a Driver step while the constructor waits in ShowDialog: it fills in the
        /// PasswordForm that is open and closes it with OK.
        /// </summary>
        private static void Enter(string password) {
            PasswordForm form = (PasswordForm)Driver.Open("PasswordForm");
            form.Password = password;
            form.DialogResult = DialogResult.OK;
        }

        [Fact]
        public void Password_IsKeptOnlyWhenLongEnoughAndConfirmed() {
            // With Confirm set, the form also compares the confirmation box with the password,
            // which the second warning below depends on.
            using (PasswordForm form = new PasswordForm()) {
                form.Confirm = true;
                TextBox password = Driver.Field<TextBox>(form, "tbxPassword");
                TextBox confirm = Driver.Field<TextBox>(form, "tbxConfirm");
                string[] warnings = new string[2];
                bool[] keptOpen = new bool[2];
                char shown = '*';
                DialogResult result;
                // Five steps, each 200 ms after the one before. A matched 3-character password is
                // refused with a Warning box. A 4-character password with the old 3-character
                // confirmation is refused again. Once the confirmation matches, OK closes the
                // form. Setting DialogResult before each warning does not close the dialog, which
                // keptOpen records.
                using (Driver.Then(
                    () => { password.Text = "abc"; confirm.Text = "abc"; form.DialogResult = DialogResult.OK; },
                    () => warnings[0] = Driver.Answer(DialogResult.OK),
                    () => { keptOpen[0] = form.Visible; password.Text = "abcd"; form.DialogResult = DialogResult.OK; },
                    () => warnings[1] = Driver.Answer(DialogResult.OK),
                    () => {
                        // Visible is still true, so the form cancelled the OK from the previous
                        // step after its warning.
                        keptOpen[1] = form.Visible;
                        // Clicking Show password clears PasswordChar, so the confirmation box
                        // reads '\0' afterwards.
                        Driver.Click(form, "chkShowPassword");
                        shown = confirm.PasswordChar;
                        confirm.Text = "abcd";
                        form.DialogResult = DialogResult.OK;
                    }))
                    result = form.ShowDialog();

                Assert.Equal(new string[] { "Warning", "Warning" }, warnings);
                Assert.Equal(new bool[] { true, true }, keptOpen);
                Assert.Equal('\0', shown);
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("abcd", form.Password);
            }
        }

        [Fact]
        public void UserKeys_EditTheVirtualKeyAndFlagsAtAnIndex() {
            using (MainForm form = new MainForm()) {
                // Selects the key, the mode and buffer index 2, so the edit lands in key[2] of the
                // ALPHA-mode user key for F1.
                Driver.Field<ComboBox>(form, "cmbKeyId").SelectedItem = KeyId.KEYID_F1;
                Driver.Field<ComboBox>(form, "cmbKeyMode").SelectedItem = KeyMode.KEY_MODE_ALPHA;
                Driver.Field<NumericUpDown>(form, "nudBuffer").Value = 2;
                TextBox virtualKey = Driver.Field<TextBox>(form, "tbxVirtualKey");
                // The virtual-key box takes hex digits only: 'g' comes back Handled, which refuses
                // it, and 'B' does not.
                KeyPressEventArgs letter = new KeyPressEventArgs('g');
                KeyPressEventArgs digit = new KeyPressEventArgs('B');
                Driver.Raise(virtualKey, "OnKeyPress", letter);
                Driver.Raise(virtualKey, "OnKeyPress", digit);
                // Setting Text directly bypasses KeyPress; the status bar then shows the character
                // for 0x4A, which is 'J' in ASCII.
                virtualKey.Text = "4a";
                string typed = Driver.Field<StatusBar>(form, "statusBar").Text;
                // The Shift modifier and the Reset flag are set before menuCreate stores the key
                // in keySettings, so both appear in the stored key.
                Driver.Click(form, "chkVfShift");
                Driver.Click(form, "chkUserKeyReset");
                Driver.Field<MenuItem>(form, "menuCreate").PerformClick();

                Assert.True(letter.Handled);
                Assert.False(digit.Handled);
                Assert.Equal("J", typed);
                UserKey key = Driver.Field<KeySettings>(form, "keySettings").GetUserKey(KeyId.KEYID_F1, KeyMode.KEY_MODE_ALPHA);
                // The modifier is OR-ed into the same int as the virtual key: 0x4A | VF_SHIFT.
                Assert.Equal(0x4a | (int)KeyModifiers.VF_SHIFT, key[2].data);
                Assert.True(key.Reset);
            }
        }

        [Fact]
        public void Trap_PutsTheNextKeyAndItsModifiersIntoTheUserKey() {
            using (MainForm form = new MainForm()) {
                // The trap dialog is a field the form keeps and reuses; ShowDialog from btnTrap
                // blocks until a step closes it.
                TrapForm trap = Driver.Field<TrapForm>(form, "trapForm");
                using (Driver.Then(
                    () => Driver.Raise(trap, "OnKeyDown", new KeyEventArgs(Keys.ShiftKey | Keys.Shift)),
                    () => Driver.Raise(trap, "OnKeyDown", new KeyEventArgs(Keys.A | Keys.Control))))
                    Driver.Field<Button>(form, "btnTrap").PerformClick();

                // The trapped key is shown as two hex digits, and Control turns into VF_CONTROL in
                // key[0] of the current userKey.
                Assert.Equal("41", Driver.Field<TextBox>(form, "tbxVirtualKey").Text);
                Assert.Equal(0x41 | (int)KeyModifiers.VF_CONTROL, Driver.Field<UserKey>(form, "userKey")[0].data);
            }
        }

        [Fact]
        public void KeyIdBox_SelectsTheTriggerWhoseDefaultKeyIsPressed() {
            using (MainForm form = new MainForm()) {
                ComboBox keyIds = Driver.Field<ComboBox>(form, "cmbKeyId");
                // Insert is the device default of key id 0, the left trigger. D5 (0x35) is the
                // default of KEYID_5, as RuleTests checks, yet it stays unhandled, so only trigger
                // defaults change the selection.
                KeyEventArgs trigger = new KeyEventArgs(Keys.Insert);
                KeyEventArgs digit = new KeyEventArgs(Keys.D5);
                Driver.Raise(keyIds, "OnKeyDown", trigger);
                Driver.Raise(keyIds, "OnKeyDown", digit);

                Assert.True(trigger.Handled);
                Assert.False(digit.Handled);
                Assert.Equal(KeyId.KEYID_LEFTTRIGGER, keyIds.SelectedItem);
            }
        }

        [Fact]
        public void FunctionAlphaAndApplicationTabs_EditTheirKeys() {
            using (MainForm form = new MainForm()) {
                TabControl tabs = Driver.Field<TabControl>(form, "tabControl");
                MenuItem create = Driver.Field<MenuItem>(form, "menuCreate");
                KeySettings list = Driver.Field<KeySettings>(form, "keySettings");
                // Tab 1 is Function: the lock and the Fn3 state are both set before one menuCreate
                // stores the FnKeyLock and FnKey entries that are checked below.
                tabs.SelectedIndex = 1;
                Driver.Click(form, "chkFnKeyLock");
                Driver.Click(form, "chkFnKeyStateFn3");
                create.PerformClick();
                // On the Alpha tab the mode starts from the device's current mode, which holds
                // NUM, ALPHA and ALPHAS here, and the checkbox adds PHONE, giving the four flags
                // asserted below.
                tabs.SelectedIndex = 2;
                Driver.Click(form, "chkInputModePhone");
                create.PerformClick();
                tabs.SelectedIndex = 3;
                // The path comes from FileDialogEx, which a step answers by typing a name and
                // pressing OK; the stored path is the typed name with a leading backslash.
                FileDialogEx dialog = Driver.Field<FileDialogEx>(form, "fileDialogEx");
                using (Driver.Then(() => {
                    Driver.Field<TextBox>(dialog, "tbxFile").Text = "prog.exe";
                    dialog.DialogResult = DialogResult.OK;
                }))
                    Driver.Field<Button>(form, "btnAppKeyOpenFile").PerformClick();
                create.PerformClick();
                // Read before Delete, because btnAppKeyDelete leaves the Fn7 entry with an empty
                // path.
                string picked = list.GetAppKey(LaunchKey.Fn7LaunchPath).Path;
                Driver.Field<Button>(form, "btnAppKeyDelete").PerformClick();

                Assert.True(list.GetFnKeyLock().Locked);
                Assert.Equal(FnStates.STATE_FN_3, list.GetFnKey().State);
                Assert.Equal(InputModes.SYS_ENABLE_KEYMODE_NUM | InputModes.SYS_ENABLE_KEYMODE_ALPHA |
                    InputModes.SYS_ENABLE_KEYMODE_ALPHAS | InputModes.SYS_ENABLE_KEYMODE_PHONE, list.GetAlphaKey().Mode);
                Assert.Equal(@"\prog.exe", picked);
                Assert.Equal("", list.GetAppKey(LaunchKey.Fn7LaunchPath).Path);
            }
        }

        [Fact]
        public void CreateAndRemove_KeepOneEntryPerKey() {
            // GetUserKey on a list without that key returns a new key without adding it;
            // SetUserKey then adds it.
            KeySettings list = new KeySettings();
            UserKey first = list.GetUserKey(KeyId.KEYID_1, KeyMode.KEY_MODE_NUM);
            UserKey second = new UserKey(KeyId.KEYID_1, KeyMode.KEY_MODE_NUM);
            list.SetUserKey(first);
            // A second key with the same id and mode replaces the first, so the count is 2
            // together with the FnKey, and the stored instance is second.
            list.SetUserKey(second);
            list.SetFnKey(new FnKey());
            Assert.Equal(2, list.Count);
            Assert.Same(second, list.GetUserKey(KeyId.KEYID_1, KeyMode.KEY_MODE_NUM));

            // Removal matches by id and mode, so removing first takes out second.
            list.RemoveUserKey(first);
            Assert.False(list.ContainsKey(second));
            Assert.Equal(1, list.Count);
            list.RemoveAll();
            Assert.Equal(0, list.Count);
        }

        [Fact]
        public void ImportIntoList_ReadsOnlyTheKeysTheDeviceHolds() {
            // Starts from the device defaults so that Fill finds only the two keys written here.
            Driver.ResetDevice();
            UserKey stored = new UserKey(KeyId.KEYID_F2, KeyMode.KEY_MODE_ALPHAS);
            stored[0] = new KeyData(0x42);
            // Write goes straight to the device rather than into a list; Fill then reads every
            // kind back from the device, which gives one user key and one FnKey.
            stored.Write();
            FnKey fnKey = new FnKey();
            fnKey[FnStates.STATE_FN_1] = true;
            fnKey.Write();

            KeySettings list = new KeySettings();
            list.Fill();

            Assert.Equal(2, list.Count);
            Assert.Equal(0x42, list.GetUserKey(KeyId.KEYID_F2, KeyMode.KEY_MODE_ALPHAS)[0].data);
            Assert.True(list.GetFnKey()[FnStates.STATE_FN_1]);
            // Resets again so the user key and the Fn state do not reach later tests.
            Driver.ResetDevice();
        }

        [Fact]
        public void ImportFromFile_ReadsBackWhatExportWrote() {
            string file = Path.GetTempFileName();
            try {
                KeySettings list = new KeySettings();
                UserKey userKey = new UserKey(KeyId.KEYID_ENTER, KeyMode.KEY_MODE_ALPHA);
                // A -1 in buffer slot 15 shows that a negative value survives the round trip
                // through the text format.
                userKey[15] = new KeyData(-1);
                list.SetUserKey(userKey);
                list.SetFnKeyLock(new FnKeyLock());
                list.SetAlphaKey(new AlphaKey());
                AppKey appKey = new AppKey(LaunchKey.FnMenuLaunchPath);
                appKey.Path = @"\Windows\calc.exe";
                list.SetAppKey(appKey);
                // The import below must rebuild every key, which CompareTo returning 0 shows; the
                // absence of a log file shows that no line was rejected.
                Assert.True(list.Export(file));

                KeySettings imported = new KeySettings();
                Assert.True(imported.Import(file));
                Assert.Equal(0, imported.CompareTo(list));
                Assert.False(File.Exists(Driver.LogFile));
            } finally {
                File.Delete(file);
            }
        }

        [Fact]
        public void FileDialog_GoesThroughFoldersAndChecksTheTypedName() {
            // A random folder holding a subfolder, a file that matches *.kbd and one that does
            // not.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "b.kbd"), "");
            File.WriteAllText(Path.Combine(folder, "a.txt"), "");
            try {
                using (FileDialogEx dialog = new FileDialogEx()) {
                    dialog.OpenFile = false;
                    dialog.SearchPattern = "*.kbd";
                    dialog.InitialDirectory = folder;
                    ListView list = Driver.Field<ListView>(dialog, "lsvData");
                    TextBox name = Driver.Field<TextBox>(dialog, "tbxFile");
                    string top = null, below = null, refused = null;
                    KeyPressEventArgs dot = new KeyPressEventArgs('.');
                    // The first step reads the listing, activates SUB to enter it, types '.' into
                    // the name and presses OK with an empty name. The next step answers the
                    // message box that this refusal opens, and the last one types a name and
                    // closes the dialog.
                    using (Driver.Then(
                        () => {
                            top = string.Join(",", list.Items.Cast<ListViewItem>().Select(item => item.Text));
                            list.Items[1].Selected = true;
                            Driver.Raise(list, "OnItemActivate", System.EventArgs.Empty);
                            below = string.Join(",", list.Items.Cast<ListViewItem>().Select(item => item.Text));
                            Driver.Raise(name, "OnKeyPress", dot);
                            dialog.DialogResult = DialogResult.OK;
                        },
                        () => refused = Driver.Answer(DialogResult.OK),
                        () => { name.Text = "keys"; dialog.DialogResult = DialogResult.OK; }))
                        Assert.Equal(DialogResult.OK, dialog.ShowDialog());

                    // The listing starts with the parent entry [..], shows the subfolder name in
                    // upper case and hides a.txt, which does not match *.kbd.
                    Assert.Equal("[..],SUB,b.kbd", top);
                    Assert.Equal("[..]", below);
                    // '.' is refused as a typed character, and FileName is the current folder plus
                    // the typed name, with no extension added.
                    Assert.True(dot.Handled);
                    Assert.NotNull(refused);
                    Assert.Equal(Path.Combine(Path.Combine(folder, "sub"), "keys"), dialog.FileName);
                }
            } finally {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void EnableDisableAndReset_WriteTheListOrTheDefaultsToTheDevice() {
            // Enable: the list is written and user keys are switched on, and a fresh Fill from the
            // device must compare equal to the list.
            Driver.ResetDevice();
            KeySettings list = new KeySettings();
            UserKey userKey = new UserKey(KeyId.KEYID_F3, KeyMode.KEY_MODE_NUM);
            userKey[0] = new KeyData(0x43);
            list.SetUserKey(userKey);
            FnKeyLock fnKeyLock = new FnKeyLock();
            fnKeyLock.Locked = true;
            list.SetFnKeyLock(fnKeyLock);

            // Enable
            Assert.True(list.Write());
            KeySettings.EnableUserKeys(true);
            Assert.True(KeySettings.GetUserKeysEnabled());
            KeySettings device = new KeySettings();
            device.Fill();
            Assert.Equal(0, device.CompareTo(list));

            // Disable
            Assert.True(((KeySettings)list.Clone()).Write(true));
            KeySettings.EnableUserKeys(true);
            KeySettings.EnableUserKeys(false);
            Assert.False(KeySettings.GetUserKeysEnabled());
            device.Fill();
            Assert.Equal(0, device.Count);
            Assert.False(list.GetUserKey(KeyId.KEYID_F3, KeyMode.KEY_MODE_NUM).Reset);

            // Reset
            list.Write();
            device.Fill();
            Assert.True(device.Write(true));
            device.Fill();
            Assert.Equal(0, device.Count);
        }

        [Fact]
        public void Help_ClosesWithTheEntryChosen() {
            using (HelpForm help = new HelpForm()) {
                DialogResult result;
                // The first menu item closes the help dialog with OK.
                using (Driver.Then(() => help.Menu.MenuItems[0].PerformClick()))
                    result = help.ShowDialog();
                Assert.Equal("Help", help.Text);
                Assert.Equal(DialogResult.OK, result);
            }
        }

        [Fact]
        public void TestTab_ClearsWhatWasTyped() {
            using (MainForm form = new MainForm()) {
                TextBox test = Driver.Field<TextBox>(form, "tbxTest");
                Button clear = Driver.Field<Button>(form, "btnTestClear");
                // Tab 4 is Test; Clear is enabled only while the box holds text.
                Driver.Field<TabControl>(form, "tabControl").SelectedIndex = 4;
                test.Text = "abc";
                Assert.True(clear.Enabled);
                clear.PerformClick();
                Assert.Equal("", test.Text);
                Assert.False(clear.Enabled);
            }
        }

        [Fact]
        public void Close_AsksToSaveAChangedListAndRestoresTheCpuMode() {
            // Sets CPU mode 0 first, so reading 0 after Close shows the form put that value back.
            Api.SysSetCPUMode(0);
            try {
                MainForm form = new MainForm();
                // menuCreate with the form's initial selection adds the numeric KEYID_0 user key,
                // so the list now differs from the saved one.
                Driver.Field<MenuItem>(form, "menuCreate").PerformClick();
                string asked = null;
                // Close blocks in the Question box; answering OK saves the list to the config
                // file, which Open then reads back with that one key.
                using (Driver.Then(() => asked = Driver.Answer(DialogResult.OK)))
                    form.Close();

                int cpuMode = -1;
                Api.SysGetCPUMode(ref cpuMode);
                Assert.Equal("Question", asked);
                Assert.Equal(0, cpuMode);
                KeySettings saved = new KeySettings();
                Assert.True(saved.Open());
                Assert.Equal(1, saved.Count);
                Assert.True(saved.ContainsKey(new UserKey(KeyId.KEYID_0, KeyMode.KEY_MODE_NUM)));
            } finally {
                File.Delete(Driver.ConfigFile);
            }
        }
    }
}

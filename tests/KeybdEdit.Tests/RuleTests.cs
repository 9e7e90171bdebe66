/*
 * Checks the rules of KeySettings and the key classes directly, without forms: the version check
 * and line log of Import, Export of an empty list, the text line of each key kind, CompareTo and
 * Clone, the defaults that GetUserKey gives, Write with reset, and Read. xUnit builds a new
 * instance for each test, so every test gets its own temporary file, and Dispose removes it along
 * with the import log beside the program.
 */
using System;
using System.IO;
using Calib.SystemLibNet;
using CalmeRel.Samples.Keyboard;
using Microsoft.Win32;
using Xunit;

namespace KeybdEdit.Tests {
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests : IDisposable {
        /// <summary>
        /// The only header Import accepts; Export writes it as the first line.
        /// </summary>
        private const string Version = "Version 1.00";
        private readonly string file = Path.GetTempFileName();

        public void Dispose() {
            File.Delete(file);
            File.Delete(Driver.LogFile);
        }

        /// <summary>
        /// Builds a numeric-mode user key with the given virtual key in buffer slot 0.
        /// </summary>
        private static UserKey NewUserKey(KeyId id, int virtualKey) {
            UserKey key = new UserKey(id, KeyMode.KEY_MODE_NUM);
            key[0] = new KeyData(virtualKey);
            return key;
        }

        [Fact]
        public void Import_RefusesAnotherVersionAndLogsIt() {
            File.WriteAllLines(file, new string[] { "Version 2.00", NewUserKey(KeyId.KEYID_1, 0x31).ToString() });
            KeySettings list = new KeySettings();
            // The FnKey shows that Import empties the list even when it then refuses the file.
            list.SetFnKey(new FnKey());

            Assert.False(list.Import(file));
            Assert.Equal(0, list.Count);
            Assert.Equal(new string[] { "Version of config file not supported." }, File.ReadAllLines(Driver.LogFile));
        }

        [Fact]
        public void Import_KeepsTheGoodLinesAndLogsRejectedAndDuplicateOnes() {
            string first = NewUserKey(KeyId.KEYID_1, 0x31).ToString();
            string second = new FnKeyLock().ToString();
            File.WriteAllLines(file, new string[] { Version, first, "SysSetUserDefineKey;KEYID_1", first.Replace("31", "32"), "", second });
            KeySettings list = new KeySettings();

            Assert.False(list.Import(file));
            Assert.Equal(2, list.Count);
            Assert.Equal(0x31, list.GetUserKey(KeyId.KEYID_1, KeyMode.KEY_MODE_NUM)[0].data);
            Assert.Equal(new string[] {
                "Line 3 failed: SysSetUserDefineKey;KEYID_1",
                "Line 4 failed: " + first.Replace("31", "32"),
                "Line 5 failed: " }, File.ReadAllLines(Driver.LogFile));

            // A missing file returns false and leaves the list as it was.
            Assert.False(list.Import(file + ".missing"));
            Assert.Equal(2, list.Count);

            File.WriteAllLines(file, new string[] { Version, second });
            // A file with no bad line returns true, replaces the old contents (count 1) and leaves
            // no log file.
            Assert.True(list.Import(file));
            Assert.Equal(1, list.Count);
            Assert.False(File.Exists(Driver.LogFile));
        }

        [Fact]
        public void Export_OfAnEmptyListDeletesTheFile() {
            KeySettings list = new KeySettings();
            // For an empty list Export deletes the file and returns true; the second call returns
            // false once there is no file left to delete.
            Assert.True(list.Export(file));
            Assert.False(File.Exists(file));
            Assert.False(list.Export(file));

            list.SetFnKey(new FnKey());
            Assert.True(list.Export(file));
            // After the header, each key is one line of semicolon-separated fields.
            Assert.Equal(new string[] { Version, "SysSetFnKeyOperation;STATE_FN_NON;False" }, File.ReadAllLines(file));
        }

        [Fact]
        public void EachKeyKind_ReadsBackItsLineAndRefusesAWrongFieldCount() {
            UserKey userKey = NewUserKey(KeyId.KEYID_F12, -1);
            userKey.Reset = true;
            FnKey fnKey = new FnKey();
            fnKey.State = FnStates.STATE_FN_2 | FnStates.STATE_FN_9;
            FnKeyLock fnKeyLock = new FnKeyLock();
            fnKeyLock.Locked = true;
            AlphaKey alphaKey = new AlphaKey();
            alphaKey[InputModes.SYS_ENABLE_KEYMODE_PHONE] = true;
            AppKey appKey = new AppKey(LaunchKey.Fn9LaunchPath);
            appKey.Path = @"\Windows\x.exe";

            // Parsing ToString gives an equal key for each kind, while one extra field makes Parse
            // return null.
            Assert.Equal(userKey, UserKey.Parse(userKey.ToString()));
            Assert.Equal(fnKey, FnKey.Parse(fnKey.ToString()));
            Assert.Equal(fnKeyLock, FnKeyLock.Parse(fnKeyLock.ToString()));
            Assert.Equal(alphaKey, AlphaKey.Parse(alphaKey.ToString()));
            Assert.Equal(appKey, AppKey.Parse(appKey.ToString()));

            Assert.Null(UserKey.Parse(userKey + ";0"));
            Assert.Null(FnKey.Parse(fnKey + ";0"));
            Assert.Null(FnKeyLock.Parse(fnKeyLock + ";0"));
            Assert.Null(AlphaKey.Parse(alphaKey + ";0"));
            // The ';' inside the path splits it into an extra field, so the line is refused.
            Assert.Null(AppKey.Parse(@"AppKey;Fn9LaunchPath;\a;b.exe;False"));
        }

        [Fact]
        public void CompareTo_SeesEveryDifferenceAndClone_CopiesEveryKey() {
            KeySettings list = new KeySettings();
            list.SetUserKey(NewUserKey(KeyId.KEYID_2, 0x32));
            list.SetFnKeyLock(new FnKeyLock());
            // Clone copies each key, so changing copied leaves the original at 0x32. Here a
            // changed value gives -1, an extra key in copy gives 1, and null throws
            // ArgumentException.
            KeySettings copy = (KeySettings)list.Clone();
            Assert.Equal(0, copy.CompareTo(list));

            UserKey copied = copy.GetUserKey(KeyId.KEYID_2, KeyMode.KEY_MODE_NUM);
            copied[0] = new KeyData(0x33);
            Assert.Equal(-1, copy.CompareTo(list));
            Assert.Equal(0x32, list.GetUserKey(KeyId.KEYID_2, KeyMode.KEY_MODE_NUM)[0].data);

            copy.SetFnKey(new FnKey());
            Assert.Equal(1, copy.CompareTo(list));
            Assert.Throws<ArgumentException>(() => list.CompareTo(null));
        }

        [Fact]
        public void GetUserKey_GivesTheDeviceDefaultOnlyInNumericMode() {
            KeySettings list = new KeySettings();
            // With no entry, numeric mode answers the device default (0x35 for KEYID_5) and other
            // modes answer 0, and neither adds to the list.
            Assert.Equal(0x35, list.GetUserKey(KeyId.KEYID_5, KeyMode.KEY_MODE_NUM)[0].data);
            Assert.Equal(0, list.GetUserKey(KeyId.KEYID_5, KeyMode.KEY_MODE_ALPHA)[0].data);
            Assert.Equal(0, list.Count);
        }

        [Fact]
        public void WriteWithReset_PutsEachKindBackToItsDefault() {
            Driver.ResetDevice();
            UserKey userKey = NewUserKey(KeyId.KEYID_UP, 0x26);
            FnKey fnKey = new FnKey();
            fnKey.State = FnStates.STATE_FN_5;
            FnKeyLock fnKeyLock = new FnKeyLock();
            fnKeyLock.Locked = true;
            AlphaKey alphaKey = new AlphaKey();
            alphaKey.Mode = InputModes.SYS_ENABLE_KEYMODE_NUM;
            AppKey appKey = new AppKey(LaunchKey.Fn8LaunchPath);
            appKey.Path = @"\Windows\y.exe";
            KeySettings list = new KeySettings();
            foreach (BaseKey key in new BaseKey[] { userKey, fnKey, fnKeyLock, alphaKey, appKey })
                list.SetKey(key);
            try {
                // Write puts all five kinds onto the device, and Fill reads five back.
                Assert.True(list.Write());
                KeySettings device = new KeySettings();
                device.Fill();
                Assert.Equal(5, device.Count);

                // Write(true) clears the device, sets each key object to its default (user data 0,
                // no Fn state, unlocked, mode 25, empty path) and clears Reset.
                Assert.True(list.Write(true));
                device.Fill();
                Assert.Equal(0, device.Count);
                Assert.Equal(0, userKey[0].data);
                Assert.Equal(FnStates.STATE_FN_NON, fnKey.State);
                Assert.False(fnKeyLock.Locked);
                Assert.Equal((InputModes)25, alphaKey.Mode);
                Assert.Equal("", appKey.Path);
                foreach (BaseKey key in new BaseKey[] { userKey, fnKey, fnKeyLock, alphaKey, appKey })
                    Assert.False(key.Reset);
            } finally {
                // The Fn8 path is kept as a registry value under HARDWARE\DEVICEMAP\KEYBD; the
                // finally block removes it even if an assertion fails before the reset.
                using (RegistryKey keybd = Registry.LocalMachine.CreateSubKey(@"HARDWARE\DEVICEMAP\KEYBD"))
                    keybd.DeleteValue(LaunchKey.Fn8LaunchPath.ToString(), false);
            }
        }

        [Fact]
        public void AlphaKeyWrite_LeavesThePhoneModeOffThisModel() {
            AlphaKey alphaKey = new AlphaKey();
            alphaKey[InputModes.SYS_ENABLE_KEYMODE_PHONE] = true;
            // Write succeeds, yet the device mode stays at 25 while the object keeps its PHONE
            // bit.
            Assert.True(alphaKey.Write());
            Assert.Equal(25, Api.SysGetEnableKeyMode());
            Assert.True(alphaKey[InputModes.SYS_ENABLE_KEYMODE_PHONE]);
        }

        [Fact]
        public void Read_FallsBackToTheDefaultForBitsOutsideTheMask() {
            FnKey fnKey = new FnKey();
            // These values are refused by Read: once they are written, Read returns false and sets
            // each object to its default.
            fnKey.State = (FnStates)0x4000;
            AlphaKey alphaKey = new AlphaKey();
            alphaKey.Mode = (InputModes)2;
            try {
                fnKey.Write();
                alphaKey.Write();
                Assert.False(fnKey.Read());
                Assert.False(alphaKey.Read());
                Assert.Equal(FnStates.STATE_FN_NON, fnKey.State);
                Assert.Equal((InputModes)25, alphaKey.Mode);
            } finally {
                // Reset followed by Write puts the device back to its defaults for later tests.
                fnKey.Reset = true;
                alphaKey.Reset = true;
                fnKey.Write();
                alphaKey.Write();
            }
        }
    }
}

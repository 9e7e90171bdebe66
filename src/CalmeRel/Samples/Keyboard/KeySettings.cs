using System;
using System.Reflection;
using System.Collections.Generic;
using System.IO;

namespace CalmeRel.Samples.Keyboard
{
	#region KeySettings

	/// <summary>
	/// Key assignments stored under BaseKey.GetKey(), so there is at most one entry per user key id
	/// and mode, per launcher, and per single-instance key type. SortedList keeps the entries in
	/// key order, which fixes the order of exported lines and hardware writes.
	/// </summary>
	public sealed class KeySettings : IComparable, ICloneable
	{
		#region Fields

		public const string ConfigFile = "KeySettings.kbd"; // Name of default config file
		private const string Version = "Version 1.00";
		private const string LogFile = "KeySettings.log";	// Error protocol
		private string configFilePath;						// Path of default config file
		private string logFilePath;							// Path of error protocol
		// Collection of key settings
		private SortedList<string, BaseKey> settings;

		#endregion

		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		public KeySettings()
		{
			// Location gives the executable's file path, so the config and log files sit next to
			// the program.
			string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			this.configFilePath = Path.Combine(appPath, ConfigFile);
			this.logFilePath = Path.Combine(appPath, LogFile);

			settings = new SortedList<string, BaseKey>();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		private KeySettings(string configFilePath, string logFilePath)
		{
			this.configFilePath = configFilePath;
			this.logFilePath = logFilePath;

			settings = new SortedList<string, BaseKey>();
		}
		#endregion

		#region Public properties

		/// <summary>
		/// Path of default config file
		/// </summary>
		public string ConfigFilePath
		{
			get { return configFilePath; }
		}

		/// <summary>
		/// Number of items
		/// </summary>
		public int Count
		{
			get { return settings.Count; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Returns 0 only when both hold the same keys with equal values. Sizes that differ give
		/// the count difference, and any mismatch at equal size gives -1, so only zero versus
		/// non-zero carries meaning. A non-KeySettings argument, including null, throws.
		/// </summary>
		public int CompareTo(object obj)
		{
			int result = 0;
			if (obj is KeySettings) {

				KeySettings ks = (KeySettings)obj;
				if (settings.Count == ks.settings.Count) {

					BaseKey value = null;
					foreach (KeyValuePair<string, BaseKey> entry in settings) {

						if (!ks.settings.TryGetValue(entry.Key, out value) || !entry.Value.Equals(value)) {

							result = -1;
							break;
						}
					}
				} else {

					result = settings.Count - ks.settings.Count;
				}
			} else {

				throw new System.ArgumentException("object is not a KeySettings");
			}

			return result;
		}

		/// <summary>
		/// Deep copy: every key is cloned, so editing the clone's keys leaves this instance
		/// unchanged.
		/// </summary>
		public object Clone()
		{
			KeySettings clone = new KeySettings(this.configFilePath, this.logFilePath);

			// Clone all entries of the sorted list.
			foreach (KeyValuePair<string, BaseKey> entry in this.settings) {

				clone.settings.Add(entry.Key, (BaseKey)entry.Value.Clone());
			}

			return clone;
		}

		/// <summary>
		/// Determines whether setting collection contains specific element.
		/// </summary>
		public bool ContainsKey(BaseKey key)
		{
			bool containsKey = false;

			if (key != null) {

				containsKey = settings.ContainsKey(key.GetKey());
			}

			return containsKey;
		}

		/// <summary>
		/// Returns the UserKey from setting collection.
		/// </summary>
		public UserKey GetUserKey(KeyId id, KeyMode mode)
		{
			UserKey userKey = new UserKey(id, mode);

			BaseKey baseKey;
			// A stored key is returned as the same instance, so changing it changes the collection
			// directly.
			if (settings.TryGetValue(userKey.GetKey(), out baseKey)) {

				userKey = (UserKey)baseKey;
			} else {

				// A missing key is returned initialized but not stored. KEY_MODE_NUM gets the
				// hardware default and other modes keep an all-zero buffer. Call SetUserKey to
				// keep it.
				userKey.Init();
			}

			return userKey;
		}

		/// <summary>
		/// Adds or replaces UserKey in/of setting collection.
		/// </summary>
		public void SetUserKey(UserKey userKey)
		{
			SetKey(userKey);
		}

		/// <summary>
		/// Removes UserKey from setting collection.
		/// </summary>
		public void RemoveUserKey(UserKey userKey)
		{
			RemoveKey(userKey);
		}

		/// <summary>
		/// Returns the FnKey from setting collection.
		/// </summary>
		public FnKey GetFnKey()
		{
			FnKey fnKey = new FnKey();

			BaseKey baseKey;
			// Unlike GetUserKey, a missing key is returned as constructed, without any hardware
			// call.
			if (settings.TryGetValue(fnKey.GetKey(), out baseKey)) {

				fnKey = (FnKey)baseKey;
			}

			return fnKey;
		}

		/// <summary>
		/// Adds or replaces FnKey in/of setting collection.
		/// </summary>
		public void SetFnKey(FnKey fnKey)
		{
			SetKey(fnKey);
		}

		/// <summary>
		/// Removes FnKey from setting collection.
		/// </summary>
		public void RemoveFnKey(FnKey fnKey)
		{
			RemoveKey(fnKey);
		}

		/// <summary>
		/// Returns the AppKey from setting collection.
		/// </summary>
		public AppKey GetAppKey(LaunchKey launcher)
		{
			AppKey appKey = new AppKey(launcher);
			BaseKey baseKey;
			if (settings.TryGetValue(appKey.GetKey(), out baseKey)) {

				appKey = (AppKey)baseKey;
			}

			return appKey;
		}

		/// <summary>
		/// Adds or replaces AppKey in/of setting collection.
		/// </summary>
		public void SetAppKey(AppKey appKey)
		{
			SetKey(appKey);
		}

		/// <summary>
		/// Removes AppKey from setting collection.
		/// </summary>
		public void RemoveAppKey(AppKey appKey)
		{
			RemoveKey(appKey);
		}

		/// <summary>
		/// Returns the AlphaKey from setting collection.
		/// </summary>
		public AlphaKey GetAlphaKey()
		{
			AlphaKey alphaKey = new AlphaKey();

			BaseKey baseKey;
			if (settings.TryGetValue(alphaKey.GetKey(), out baseKey)) {

				alphaKey = (AlphaKey)baseKey;
			}

			return alphaKey;
		}

		/// <summary>
		/// Adds or replaces AlphaKey in/of setting collection.
		/// </summary>
		public void SetAlphaKey(AlphaKey alphaKey)
		{
			SetKey(alphaKey);
		}

		/// <summary>
		/// Removes AlphaKey from setting collection.
		/// </summary>
		public void RemoveAlphaKey(AlphaKey alphaKey)
		{
			RemoveKey(alphaKey);
		}

		/// <summary>
		/// Returns the FnKeyLock from setting collection.
		/// </summary>
		public FnKeyLock GetFnKeyLock()
		{
			FnKeyLock fnKeyLock = new FnKeyLock();

			BaseKey baseKey;
			if (settings.TryGetValue(fnKeyLock.GetKey(), out baseKey)) {

				fnKeyLock = (FnKeyLock)baseKey;
			}

			return fnKeyLock;
		}

		/// <summary>
		/// Adds or replaces FnKeyLock in/of setting collection.
		/// </summary>
		public void SetFnKeyLock(FnKeyLock fnKeyLock)
		{
			SetKey(fnKeyLock);
		}

		/// <summary>
		/// Removes FnKeyLock from setting collection.
		/// </summary>
		public void RemoveFnKeyLock(FnKeyLock fnKeyLock)
		{
			RemoveKey(fnKeyLock);
		}

		/// <summary>
		/// Adds or replaces any key in/of setting collection.
		/// </summary>
		public void SetKey(BaseKey baseKey)
		{
			// Indexer assignment adds or overwrites, so a second key with the same GetKey()
			// replaces the first.
			settings[baseKey.GetKey()] = baseKey;
		}

		/// <summary>
		/// Adds or replaces key in/of setting collection if it could be read from keyboard.
		/// </summary>
		private void SetKeyInitialized(BaseKey baseKey)
		{
			// Keys whose hardware read fails are left out, so Fill holds only keys that could be
			// read.
			if (baseKey.Read()) {

				settings[baseKey.GetKey()] = baseKey;
			}
		}

		/// <summary>
		/// Removes any key from setting collection.
		/// </summary>
		public void RemoveKey(BaseKey baseKey)
		{
			settings.Remove(baseKey.GetKey());
		}

		/// <summary>
		/// Removes all keys from setting collection.
		/// </summary>
		public void RemoveAll()
		{
			settings.Clear();
		}

		/// <summary>
		/// Reads all keys from keyboard.
		/// </summary>
		public void Read()
		{
			// Read results are ignored; a key that fails stays in the collection.
			foreach (KeyValuePair<string, BaseKey> entry in this.settings) {

				entry.Value.Read();
			}
		}

		/// <summary>
		/// Writes all keys to keyboard.
		/// </summary>
		/// <returns>true if all operations succeeded</returns>
		public bool Write()
		{
			return Write(false);
		}

		/// <summary>
		/// Writes all keys to keyboard.
		/// </summary>
		/// <param name="reset">true for default keys</param>
		/// <returns>true if all operations succeeded</returns>
		public bool Write(bool reset)
		{
			bool returnValue = false;
			bool anyError = false;

			try {

				// The log file is recreated on every write. It is kept only when at least one key
				// failed, and then lists each failing key's ToString line.
				using (StreamWriter logWriter = new StreamWriter(logFilePath)) {

					// Write all entries of the sorted list.
					foreach (KeyValuePair<string, BaseKey> entry in this.settings) {

						if (reset) {
							// Reset is only switched on here. UserKey.Write clears it after a
							// successful delete.
							entry.Value.Reset = true;
						}

						if (!entry.Value.Write()) {

							anyError = true;
							logWriter.WriteLine(string.Format("Failed: {0}", entry.Value.ToString()));
						}
					}
				}

				if (!anyError) {

					returnValue = true;

					// No error: Delete inconsistent log file
					File.Delete(logFilePath);
				}
			} catch (System.Exception) {

				// Ignore any exception
			}

			return returnValue;
		}

		/// <summary>
		/// Returns key ids of hardware buttons.
		/// </summary>
		public static KeyId[] GetKeyIds()
		{
			// Fill combines every id with every mode: 44 ids × 3 modes = 132 user key reads.
			return new KeyId[] {
				KeyId.KEYID_0,
				KeyId.KEYID_00,
				KeyId.KEYID_1,
				KeyId.KEYID_2,
				KeyId.KEYID_3,
				KeyId.KEYID_4,
				KeyId.KEYID_5,
				KeyId.KEYID_6,
				KeyId.KEYID_7,
				KeyId.KEYID_8,
				KeyId.KEYID_9,
				KeyId.KEYID_BS,
				KeyId.KEYID_CENTERTRIGGER,
				KeyId.KEYID_CLEAR,
				KeyId.KEYID_DOWN,
				KeyId.KEYID_ENTER,
				KeyId.KEYID_F1,
				KeyId.KEYID_F10,
				KeyId.KEYID_F11,
				KeyId.KEYID_F12,
				KeyId.KEYID_F2,
				KeyId.KEYID_F3,
				KeyId.KEYID_F4,
				KeyId.KEYID_F5,
				KeyId.KEYID_F6,
				KeyId.KEYID_F7,
				KeyId.KEYID_F8,
				KeyId.KEYID_F9,
				KeyId.KEYID_FUNCTION,
				KeyId.KEYID_GUNTRIGGER,
				KeyId.KEYID_HYPHEN,
				KeyId.KEYID_INPUTMODE,
				KeyId.KEYID_LEFT,
				KeyId.KEYID_LEFTDOWN,
				KeyId.KEYID_LEFTTRIGGER,
				KeyId.KEYID_LMULTI,
				KeyId.KEYID_MENU,
				KeyId.KEYID_MULTI,
				KeyId.KEYID_PERIOD,
				KeyId.KEYID_PROGRAM,
				KeyId.KEYID_RIGHT,
				KeyId.KEYID_RIGHTTRIGGER,
				KeyId.KEYID_RMULTI,
				KeyId.KEYID_UP
			};
		}

		public static LaunchKey[] GetLaunchKeys()
		{
			return new LaunchKey[] {
				LaunchKey.Fn7LaunchPath,
				LaunchKey.Fn8LaunchPath,
				LaunchKey.Fn9LaunchPath,
				LaunchKey.FnMenuLaunchPath
			};
		}

		public static KeyMode[] GetKeyModes()
		{
			return new KeyMode[] {
				KeyMode.KEY_MODE_NUM,
				KeyMode.KEY_MODE_ALPHAS,
				KeyMode.KEY_MODE_ALPHA
			};
		}

		/// <summary>
		/// Fills settings collection with values of all keys.
		/// </summary>
		public void Fill()
		{
			// Existing entries are discarded first, so Fill always rebuilds from the hardware.
			settings.Clear();

			SetKeyInitialized(new AlphaKey());
			SetKeyInitialized(new FnKey());
			SetKeyInitialized(new FnKeyLock());

			KeyId[] keyIds = KeySettings.GetKeyIds();
			KeyMode[] keyModes = KeySettings.GetKeyModes();
			foreach (KeyId keyId in keyIds) {
				foreach (KeyMode keyMode in keyModes) {

					SetKeyInitialized(new UserKey(keyId, keyMode));
				}
			}

			LaunchKey[] launchKeys = KeySettings.GetLaunchKeys();
			foreach (LaunchKey launchKey in launchKeys) {

				SetKeyInitialized(new AppKey(launchKey));
			}
		}

		/// <summary>
		/// Imports keys from default config file.
		/// </summary>
		/// <returns>
		/// true if default config file exists
		/// and contained at least some valid keys.
		/// </returns>
		public bool Open()
		{
			// Same result as Import: false when the file is missing, the version differs or any
			// line is rejected.
			return Import(configFilePath);
		}

		/// <summary>
		/// Imports keys from given config file.
		/// </summary>
		/// <returns>
		/// true if given config file exists
		/// and all of its lines were valid.
		/// </returns>
		public bool Import(string path)
		{
			bool returnValue = false;

			bool anyError = false;

			if (File.Exists(path)) {

				// A missing file leaves the settings untouched. Once the file exists, earlier
				// entries are gone even if the import then fails.
				settings.Clear();

				try {

					using (StreamWriter logWriter = new StreamWriter(logFilePath)) {

						using (StreamReader configReader = new StreamReader(path)) {

							string line;
							int lineCount = 0;
							while ((line = configReader.ReadLine()) != null) {

								lineCount++;

								// The first line must equal Version exactly. An empty file never
								// enters the loop and returns true with an empty collection.
								if (lineCount == 1) {

									// First line contains version number for backward compatibility.
									if (!line.Equals(Version)) {

										// Version check failed. Quit with error.
										anyError = true;
										logWriter.WriteLine("Version of config file not supported.");
										break;
									}

									// Version OK. Continue with next line.
									continue;
								}

								BaseKey baseKey = null;

								// Dispatch by prefix. A line matching none of the prefixes,
								// including a blank line, leaves baseKey null and counts as a
								// failure.
								if (line.StartsWith(UserKey.Identifier)) {

									baseKey = UserKey.Parse(line);
								} else if (line.StartsWith(FnKey.Identifier)) {
									// SysSetFnKeyOperation; 100 0 17:57:08 5:31:10 0 12236 12010; INDICATION ON 10:00:00 SHUTDOWN 5:30:00 12236(12010) MM:DD/MMM 09:57:08 100%
									baseKey = FnKey.Parse(line);
								} else if (line.StartsWith(AppKey.Identifier)) {

									baseKey = AppKey.Parse(line);
								} else if (line.StartsWith(AlphaKey.Identifier)) {

									baseKey = AlphaKey.Parse(line);
								} else if (line.StartsWith(FnKeyLock.Identifier)) {

									baseKey = FnKeyLock.Parse(line);
								}

								// A second line with the same GetKey() is rejected and logged, not
								// used to overwrite the first. Lines parsed before a bad line stay
								// imported.
								if (baseKey != null && !settings.ContainsKey(baseKey.GetKey())) {

									// Parsing successful. Add to settings.
									settings.Add(baseKey.GetKey(), baseKey);
								} else {

									// Parsing failed. Log to logWriter.
									anyError = true;
									logWriter.WriteLine(string.Format("Line {0} failed: {1}", lineCount, line));
								}
							}
						}
					}

					if (!anyError) {

						returnValue = true;

						// No error: Delete inconsistent log file
						File.Delete(logFilePath);
					}
				} catch (System.Exception) {

					// Any exception discards every key imported so far.
					settings.Clear();

					// Ignore any exception
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Exports key settings to default config file.
		/// </summary>
		/// <returns>true if default config file was written successfully.</returns>
		public bool Save()
		{
			bool returnValue = false;

			if (Export(configFilePath)) {

				returnValue = true;
			}

			return returnValue;
		}

		/// <summary>
		/// Exports key settings to given config file.
		/// </summary>
		/// <returns>true if config file was written successfully.</returns>
		public bool Export(string path)
		{
			bool returnValue = false;

			// An empty collection writes no file. Instead it deletes an existing one, so a later
			// Open finds nothing. Returns false when there is nothing to delete.
			if (settings.Count > 0) {

				// Write key settings.
				try {

					using (StreamWriter logWriter = new StreamWriter(path)) {

						// First line contains version for backward compatibility.
						logWriter.WriteLine(Version);

						// Write all entries of the sorted list.
						foreach (KeyValuePair<string, BaseKey> entry in this.settings) {
							logWriter.WriteLine(entry.Value.ToString());
						}
					}

					returnValue = true;

				} catch (System.Exception) {

					// Ignore any exception
				}
			} else if (File.Exists(path)) {

				File.Delete(path);
				returnValue = true;
			}

			return returnValue;
		}

		public static bool EnableUserKeys(bool enable)
		{
			bool returnValue = false;

			try {

				// SYSRETURN SysSetUserDefineKeyState(BOOL bEnable);
				returnValue = Calib.SystemLibNet.Api.SysSetUserDefineKeyState(enable) == -1;
			} catch (System.Exception) {

				// Ignore any exception
			}

			return returnValue;
		}

		public static bool GetUserKeysEnabled()
		{
			bool returnValue = false;

			try {

				// SYSRETURN SysGetUserDefineKeyState(BOOL *pbEnable);
				returnValue = Calib.SystemLibNet.Api.SysGetUserDefineKeyState() == -1;
			} catch (System.Exception) {

				// Ignore any exception
			}

			return returnValue;
		}
		#endregion

	}
	#endregion

	#region KeyData

	/// <summary>
	/// Encapsulates a 32 bit integer.
	/// </summary>
	public struct KeyData
	{
		/// <summary>
		/// Key data
		/// </summary>
		public int data;

		public KeyData(int data)
		{
			this.data = data;
		}

		/// <summary>
		/// The getter returns the low 8 bits. The setter keeps bits 8 to 27 and clears bits 28 to
		/// 31. Example: data 0x12345678 with VirtualKey = 0x41 becomes 0x02345641.
		/// </summary>
		public byte VirtualKey
		{
			get { return (byte)data; }
			set { data = (data & 0x0FFFFF00) | value; }
		}

		/// <summary>
		/// Get is true only when every bit of the modifiers mask is set. Set switches all those
		/// bits on or off together.
		/// </summary>
		public bool this[KeyModifiers modifiers]
		{
			get { return ((data & (int)modifiers) == (int)modifiers); }
			set { if (value) data |= (int)modifiers; else data &= ~(int)modifiers; }
		}
	}
	#endregion

	#region BaseKey

	/// <summary>
	/// Declaration of static and virtual methods for all derived classes
	/// Declaration and implementation of general object methods
	/// </summary>
	public class BaseKey : ICloneable
	{
		#region Fields

		public const char Separator = ';';	// Separator for settings file

		protected const bool ResetDefault = false;
		
		protected bool reset; // True: Key data to be reset

		#endregion

		#region Public properties

		/// <summary>
		/// True if key data is to be reset.
		/// </summary>
		public bool Reset
		{
			get { return reset; }

			set { if (reset != value) reset = value; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Reads key data from keyboard.
		/// </summary>
		/// <returns>true if successful</returns>
		public virtual bool Read()
		{
			// Clears reset and reports failure; UserKey.Read calls this first and then reads the
			// hardware.
			reset = ResetDefault;
			return false;
		}

		/// <summary>
		/// Writes key data to keyboard.
		/// </summary>
		/// <returns>true if successful</returns>
		public virtual bool Write()
		{

			return false;
		}

		/// <summary>
		/// Returns unique key.
		/// </summary>
		public virtual string GetKey()
		{
			// The type name serves as the key, so a subclass that does not override GetKey gets a
			// single slot in KeySettings.
			return this.GetType().Name;
		}

		public override string ToString()
		{

			return GetType().Name;
		}

		public override bool Equals(object obj)
		{
			bool returnValue = false;

			if (obj == null) {

				return false;
			}

			BaseKey baseKey = obj as BaseKey;
			if (baseKey == null) {

				return false;
			}

			// Only reset is compared here; UserKey adds id, mode and buffer on top.
			if (this.reset == baseKey.reset) {

				returnValue = true;
			}

			return returnValue;
		}

		public override int GetHashCode()
		{
			int returnValue = reset.GetHashCode();

			return returnValue;
		}

		public virtual Object Clone()
		{
			// Creates a plain BaseKey, so subclasses override Clone to keep their own type.
			BaseKey clone = new BaseKey();

			clone.reset = this.reset;

			return clone;
		}
		#endregion
	}
	#endregion

	#region UserKey

	/// <summary>
	/// Represents a custom key assignment for any hardware key at any mode.
	/// </summary>
	public sealed class UserKey : BaseKey
	{
		#region Fields

		public const string Identifier = "SysSetUserDefineKey";
		/// <summary>
		/// Holds 16 ints per key; ToString and Parse depend on exactly this count.
		/// </summary>
		private const int BufferSize = 16;
		private const KeyId KeyIdDefault = KeyId.KEYID_0;
		private const KeyMode KeyModeDefault = KeyMode.KEY_MODE_NUM;

		// Key definition for each modifier
		int[] buffer = new int[BufferSize];
		// Identifier be assigned key
		KeyId id;
		// Mode be assigned key
		KeyMode mode;

		#endregion

		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		UserKey()
		{
			id = KeyIdDefault;
			mode = KeyModeDefault;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public UserKey(KeyId id, KeyMode mode)
		{
			this.id = id;
			this.mode = mode;
		}
		#endregion

		#region Public properties

		/// <summary>
		/// Valid indexes are 0 to 15; others throw IndexOutOfRangeException. The getter returns a
		/// copy, so a changed KeyData must be assigned back.
		/// </summary>
		public KeyData this[int index]
		{
			get { return new KeyData(buffer[index]); }

			set { buffer[index] = value.data; }
		}

		public KeyId Id
		{
			get { return id; }

			set { if (id != value) id = value; }
		}

		public KeyMode Mode
		{
			get { return mode; }

			set { if (mode != value) mode = value; }
		}
		#endregion

		#region Public methods

		public override string GetKey()
		{
			// Concatenates the enum names, e.g. KEYID_F1 and KEY_MODE_NUM give
			// "KEYID_F1KEY_MODE_NUM".
			return string.Format("{0}{1}", id, mode);
		}

		public override bool Read()
		{
			bool returnValue = false;

			try {

				base.Read();

				int[] temp = new int[BufferSize];

				//SYSRETURN SysGetUserDefineKey(short wKeyMode, int dwKeyId, int *pUserKeyArray);
				Calib.SystemLibNet.Api.SysGetUserDefineKey((short)mode, (int)id, temp);
				if (Calib.SystemLibNet.Api.SysGetUserDefineKey((short)mode, (int)id, temp) == -1) {

					// Success replaces the buffer; failure zeroes it. An exception leaves the
					// previous buffer.
					buffer = temp;
					returnValue = true;
				} else {

					buffer = new int[BufferSize];
				}
			} catch (System.Exception) {

				// Ignore any exception
			}

			return returnValue;
		}

		public override bool Write()
		{
			bool returnValue = false;

			try {

				//SYSRETURN SysSetUserDefineKey(short wKeyMode, int dwKeyId, const int *pUserKeyArray);
				if (reset == false) {

					returnValue = Calib.SystemLibNet.Api.SysSetUserDefineKey((short)mode, (int)id, buffer) == -1;

				}
				//SYSRETURN SysDeleteUserDefineKeyEx(short wKeyMode, int dwKeyId);
				else if (Calib.SystemLibNet.Api.SysDeleteUserDefineKeyEx((short)mode, (int)id) == -1) {

					buffer = new int[BufferSize];
					reset = false;
					returnValue = true;
				}
			} catch (System.Exception) {

				// Ignore any exception
			}

			return returnValue;
		}

		public override string ToString()
		{
			// Produces 20 fields: Identifier;id;mode;16 hex values;reset. A value of -1 is written
			// as "ffffffff", which Parse with HexNumber reads back as -1.
			return string.Format("{0}{1}{2}{3}{4}{5}{6:x}{7}{8:x}{9}{10:x}{11}{12:x}{13}{14:x}{15}{16:x}{17}{18:x}{19}{20:x}{21}{22:x}{23}{24:x}{25}{26:x}{27}{28:x}{29}{30:x}{31}{32:x}{33}{34:x}{35}{36:x}{37}{38}",
				// 0	 1	  2	   3	 4   5	      6		7	 8		 9	   10		  11
				Identifier, Separator, id, Separator, mode, Separator, buffer[0], Separator, buffer[1], Separator, buffer[2],
				Separator, buffer[3], Separator, buffer[4], Separator, buffer[5], Separator, buffer[6], Separator, buffer[7],
				Separator, buffer[8], Separator, buffer[9], Separator, buffer[10], Separator, buffer[11], Separator, buffer[12],
				Separator, buffer[13], Separator, buffer[14], Separator, buffer[15], Separator, reset);
		}

		public static UserKey Parse(string value)
		{
			UserKey userKey = null;

			if (value != null) {

				string[] values = value.Split(Separator);

				// 3 + 16 + 1 = 20 fields. Any other count returns null.
				if (values.Length == (3 + BufferSize + 1)) { // Identifier, id, mode + buffer[BufferSize] + reset

					try {

						// Enum names are matched case-insensitively. Any parse error below leaves
						// userKey null.
						KeyId id = (KeyId)Enum.Parse(typeof(KeyId), values[1], true);
						KeyMode mode = (KeyMode)Enum.Parse(typeof(KeyMode), values[2], true);
						int[] buffer = new int[BufferSize];
						for (int i = 0; i < BufferSize; i++) {

							buffer[i] = int.Parse(values[i + 3], System.Globalization.NumberStyles.HexNumber);
						}
						bool reset = bool.Parse(values[19]);

						userKey = new UserKey(id, mode);
						userKey.buffer = buffer;
						userKey.reset = reset;
					} catch (System.Exception) {

						// Ignore any exception
					}
				}
			}

			return userKey;
		}

		/// <summary>
		/// Only KEY_MODE_NUM loads hardware defaults into the buffer. Other modes return true with
		/// the buffer unchanged.
		/// </summary>
		public bool Init()
		{
			bool returnValue = false;
			try {

				if (mode == KeyMode.KEY_MODE_NUM) {

					//SYSRETURN SysGetDefaultKey(int dwKeyId, int *pUserKeyArray);
					returnValue = Calib.SystemLibNet.Api.SysGetDefaultKey((int)id, buffer) == -1;
				} else {
					// Fn, Alphas, Alpha key modes:
					returnValue = true;
				}
			} catch (System.Exception) {

				// Ignore any exception
			}

			return returnValue;
		}

		public override bool Equals(object obj)
		{
			UserKey userKey = obj as UserKey;
			if (userKey == null) {

				return false;
			}

			// Equal only when reset, id, mode and all 16 buffer values match.
			return base.Equals(obj) && this.id == userKey.id && this.mode == userKey.mode && this.CompareBuffer(userKey);
		}

		public bool Equals(UserKey value)
		{
			return base.Equals(value) && this.id == value.id && this.mode == value.mode && this.CompareBuffer(value);
		}

		private bool CompareBuffer(UserKey value)
		{
			bool notEqual = false;
			for (int i = 0; i < buffer.Length; i++) {

				if (buffer[i] != value.buffer[i]) {

					notEqual = true;
					break;
				}
			}

			return !notEqual;
		}

		public override int GetHashCode()
		{
			// An XOR of the fields compared in Equals, so equal keys always get equal hashes.
			return base.GetHashCode() ^ (int)id ^ (short)mode ^
				buffer[0] ^ buffer[1] ^ buffer[2] ^ buffer[3] ^ buffer[4] ^ buffer[5] ^ buffer[6] ^ buffer[7] ^
				buffer[8] ^ buffer[9] ^ buffer[10] ^ buffer[11] ^ buffer[12] ^ buffer[13] ^ buffer[14] ^ buffer[15];
		}

		public override Object Clone()
		{
			UserKey clone = new UserKey();

			clone.reset = this.reset;
			clone.id = this.id;
			clone.mode = this.mode;
			// The values are copied into the clone's own buffer, so the two keys never share the
			// array.
			this.buffer.CopyTo(clone.buffer, 0);

			return clone;
		}
		#endregion
	}
	#endregion
}

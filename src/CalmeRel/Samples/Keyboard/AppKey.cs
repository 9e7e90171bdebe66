/*
 * Stores an application path for one LaunchKey and keeps it in step with a string value of that
 * name under the KEYBD registry key. Read loads the value into path. Write stores path, or an
 * empty string while reset is set. ToString and Parse carry launcher, path and reset as
 * separator-joined text.
 */
using System;
using Microsoft.Win32;

namespace CalmeRel.Samples.Keyboard
{
	public sealed class AppKey : BaseKey
	{
		#region Construction

		/// <summary>
		/// Used only by Clone, which overwrites every field right after construction.
		/// </summary>
		private AppKey()
		{
			// Do not allow parameterless instantiation

			this.launcher = LaunchKeyDefault;
			this.path = PathDefault;
		}

		public AppKey(LaunchKey launcher)
		{
			this.launcher = launcher;
			this.path = PathDefault;
		}

		#endregion

		#region Fields

		// HKLM/HARDWARE/DEVICEMAP/KEYBD
		private const string RegKey = @"HKEY_LOCAL_MACHINE\HARDWARE\DEVICEMAP\KEYBD";

		public static readonly string Identifier = typeof(AppKey).Name;

		// These are only the initial registry values
		private const string PathDefault = "";
		private const LaunchKey LaunchKeyDefault = LaunchKey.Fn7LaunchPath;

		private LaunchKey launcher;
		private string path;

		#endregion

		#region Operators

		public LaunchKey Launcher
		{
			get { return launcher; }
			set { launcher = value; }
		}

		public string Path
		{
			get { return path; }
			set { path = value; }
		}

		#endregion

		#region Implementation of BaseKey

		/// <summary>
		/// The launcher name is also the registry value name that Read and Write use.
		/// </summary>
		public override string GetKey()
		{
			return launcher.ToString();
		}

		public override bool Read()
		{
			bool different = false;
			try
			{
				// Reset "reset" field
				base.Read();

				// GetValue gives the default "" for a missing value name and null for a missing
				// key. A non-string value makes the cast below throw, and the catch then returns
				// false.
				object value = Registry.GetValue(RegKey, launcher.ToString(), "");
				if (value != null)
				{
					// Update if different from this.path
					if ((System.String)value != path)
					{
						path = (System.String)value;
					}

					// Update if path is read from registry
					if (path != "")
					{
						// Only a non-empty path makes Read return true; a missing value or key
						// leaves path empty and returns false.
						different = true;
					}
				}
				else
				{
					path = "";
				}
			}
			catch (Exception)
			{
			}

			// If this is different from registry, return true
			return different;
		}

		public override bool Write()
		{
			bool different = false;
			try
			{
				// Reset writes "" and then clears path and reset, but only after SetValue
				// succeeds. Any exception skips that and returns false.
				if (!reset)
				{
					Registry.SetValue(RegKey, launcher.ToString(), path,
						RegistryValueKind.String);
				}
				else
				{
					Registry.SetValue(RegKey, launcher.ToString(), "",
						RegistryValueKind.String);

					path = "";
					reset = false;
				}
				different = true;
			}
			catch (Exception)
			{
			}

			// If value is different from registry, return true
			// to apply changes was made
			return different;
		}

		#endregion

		#region Implementation of Object

		public override string ToString()
		{
			return String.Format("{0}{1}{2}{3}{4}{5}{6}",
				Identifier, Separator,
				this.launcher, Separator,
				this.path, Separator,
				this.reset);
		}

		public static AppKey Parse(string value)
		{
			AppKey result = null;
			if (value != null)
			{
				string[] strs = value.Split(Separator);
				// Needs exactly four parts: the first is not checked, then the launcher name
				// (case-insensitive), the path and reset. A path that contains the separator adds
				// a part, so the string is rejected with null.
				if (strs.Length == 4)
				{
					try
					{
						LaunchKey launcher = (LaunchKey)Enum.Parse(typeof(LaunchKey), strs[1], true);
						AppKey newAppKey = new AppKey(launcher);
						newAppKey.path = strs[2];
						newAppKey.reset = Boolean.Parse(strs[3]);
						result = newAppKey;
					}
					catch (Exception)
					{
					}
				}
			}
			return result;
		}

		public override bool Equals(object obj)
		{
			AppKey other = obj as AppKey;
			if (other != null)
			{
				return base.Equals(obj) &&
					(this.launcher == other.launcher &&
					this.path.Equals(other.path));
			}
			else
			{
				return false;
			}
		}

		public bool Equals(AppKey value)
		{
			return base.Equals(value) &&
				(this.launcher == value.launcher &&
				this.path.Equals(value.path));
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() ^ launcher.GetHashCode() ^ path.GetHashCode();
		}

		#endregion

		#region Implementation of ICloneable

		public override object Clone()
		{
			AppKey other = new AppKey();
			other.reset = this.reset;
			other.launcher = this.launcher;
			other.path = this.path;
			return other;
		}

		#endregion
	}
}

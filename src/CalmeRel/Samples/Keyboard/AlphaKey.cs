/*
 * Holds a set of InputModes flags and moves it between memory, the device API and text. Read loads
 * the flags through Api.SysGetEnableKeyMode. Write sends them through Api.SysSetEnableKeyMode, or
 * sends the default while the inherited reset flag is set. ToString and Parse carry the flags
 * together with reset.
 */
using System;
using Calib.SystemLibNet;

namespace CalmeRel.Samples.Keyboard
{
	public sealed class AlphaKey : BaseKey
	{
		#region Construction

		public AlphaKey()
		{
			// Every new instance starts from the default flags, including those built by Parse and
			// Clone, which then overwrite them.
			this.data = InputModesDefault;
		}

		#endregion

		#region Fields

		public const string Identifier = "SysSetEnableKeyMode";
		private InputModes data;
		// This is the initial registry value
		private const InputModes InputModesDefault =
			InputModes.SYS_ENABLE_KEYMODE_NUM |
			InputModes.SYS_ENABLE_KEYMODE_ALPHA |
			InputModes.SYS_ENABLE_KEYMODE_ALPHAS;

		#endregion

		#region Operators

		public bool this[InputModes mode]
		{
			// True only when every bit of mode is set, so asking for NUM | ALPHA needs both bits.
			get { return (data & mode) == mode; }
			set
			{
				if (value == true)
				{
					data |= mode;
				}
				else
				{
					data &= ~mode;
				}
			}
		}

		public InputModes Mode
		{
			get { return data; }
			set
			{
				if (data != value)
				{
					data = value;
				}
			}
		}

		#endregion

		#region Implementation of BaseKey

		public override bool Read()
		{
			bool different = false;
			try
			{
				// Reset "reset" field
				base.Read();

				int inputMode = Api.SysGetEnableKeyMode();
				// The value is accepted only if no bit lies outside the mask 57; otherwise data
				// falls back to the default.
				if ((inputMode & 57) == inputMode)
				{
					if ((int)data != inputMode)
					{
						data = (InputModes)inputMode;
					}
					// Returns true only for an accepted value other than the default. An exception
					// from the API is swallowed and also returns false.
					if (data != InputModesDefault)
					{
						different = true;
					}
				}
				else
				{
					// Registry value is invalid, use initial value
					data = InputModesDefault;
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
			int id = 0;
			int family = 0;
			int platform = 0;
			
			try
			{
				// The write is attempted only when this call returns -1; any other result sends
				// nothing and returns false.
				if (Api.SysGetModelName(ref id, ref family, ref platform) == -1)
				{
					InputModes inputMode = data;

					if (!reset)
					{
						// For the listed model ids the flags go out as stored. For any other id
						// the phone flag is dropped from the written copy only, so data keeps it.
						switch (id)
						{
							case 7:
							case 9:
							case 10:
							case 11:
							case 12:
							case 13:
							case 15:
							case 16:
							case 19:
							case 20:
								break;
							default:
								if (this[InputModes.SYS_ENABLE_KEYMODE_PHONE])
								{
									inputMode &= ~InputModes.SYS_ENABLE_KEYMODE_PHONE;
								}
								break;
						}
					}
					else
					{
						inputMode = InputModesDefault;
					}

					// Only a -1 result counts as applied: it ends a pending reset by restoring the
					// default and returns true. Any other result returns false and leaves reset
					// set for the next call.
					if (Api.SysSetEnableKeyMode((int)inputMode) == -1)
					{
						if (reset)
						{
							data = InputModesDefault;
							reset = false;
						}
						different = true;
					}
				}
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
			return String.Format("{0}{1}{2}{3}{4}",
				Identifier, Separator,
				this.data, Separator,
				this.reset);
		}

		public static AlphaKey Parse(string value)
		{
			AlphaKey result = null;
			if (value != null)
			{
				string[] strs = value.Split(Separator);
				// Needs exactly three separator-joined parts; the first is not checked. A wrong
				// count or any failed parse returns null.
				if (strs.Length == 3)
				{
					try
					{
						AlphaKey newAlphaKey = new AlphaKey();
						newAlphaKey.data = (InputModes)Enum.Parse(typeof(InputModes), strs[1], true);
						newAlphaKey.reset = Boolean.Parse(strs[2]);
						result = newAlphaKey;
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
			AlphaKey other = obj as AlphaKey;
			if (other != null)
			{
				return base.Equals(obj) &&
					this.data == other.data;
			}
			else
			{
				return false;
			}
		}

		public bool Equals(AlphaKey value)
		{
			return base.Equals(value) &&
				this.data == value.data;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() ^ data.GetHashCode();
		}

		#endregion

		#region Implementation of ICloneable

		public override object Clone()
		{
			AlphaKey other = new AlphaKey();
			other.reset = this.reset;
			other.data = this.data;
			return other;
		}

		#endregion
	}
}

/*
 * Holds a single Fn-lock boolean and syncs it with the device through the Calib.SystemLibNet.Api
 * lock calls. It follows the same Read, Write, reset, ToString and Parse pattern as FnKey, so both
 * serialize as identifier, value and reset joined by Separator.
 */
using System;

namespace CalmeRel.Samples.Keyboard {
    public sealed class FnKeyLock : BaseKey {
        public const string Identifier = "SysSetFnKeyLock";
        private const bool LockedDefault = false;
        private bool locked;

        public FnKeyLock() {
            locked = LockedDefault;
        }

        public bool Locked {
            get {
                return locked;
            }
            set {
                locked = value;
            }
        }

        public override bool Read() {
            bool result = false;
            try {
                base.Read();
                Calib.SystemLibNet.Api.SysGetFnKeyLock();
                // Locked is true only when the get call returns -1, and Read then returns true.
                // Any other return value or an exception leaves Read returning false.
                locked = Calib.SystemLibNet.Api.SysGetFnKeyLock() == -1;
                if (locked) {
                    result = true;
                }
            } catch (Exception) {
            }
            return result;
        }

        public override bool Write() {
            bool result = false;
            try {
                if (!reset) {
                    // A write counts as successful only when the set call returns -1.
                    result = Calib.SystemLibNet.Api.SysSetFnKeyLock(locked) == -1;
                } else if (Calib.SystemLibNet.Api.SysSetFnKeyLock(LockedDefault) == -1) {
                    locked = LockedDefault;
                    reset = false;
                    result = true;
                }
            } catch (Exception) {
            }
            return result;
        }

        public override string ToString() {
            return string.Format("{0}{1}{2}{3}{4}", Identifier, Separator, locked, Separator, reset);
        }

        public static FnKeyLock Parse(string value) {
            FnKeyLock result = null;
            if (value != null) {
                // Needs exactly three parts, and both the value and the reset part must parse as
                // bool. Otherwise Parse returns null.
                string[] parts = value.Split(Separator);
                if (parts.Length == 3) {
                    try {
                        FnKeyLock key = new FnKeyLock();
                        key.locked = bool.Parse(parts[1]);
                        key.reset = bool.Parse(parts[2]);
                        result = key;
                    } catch (Exception) {
                    }
                }
            }
            return result;
        }

        public override bool Equals(object obj) {
            FnKeyLock other = obj as FnKeyLock;
            if (other == null) {
                return false;
            }
            return base.Equals(obj) && locked == other.locked;
        }

        public bool Equals(FnKeyLock value) {
            return base.Equals(value) && locked == value.locked;
        }

        public override int GetHashCode() {
            // Mixes the base hash with the lock value so that objects that compare equal also hash
            // the same.
            return base.GetHashCode() ^ locked.GetHashCode();
        }

        public override object Clone() {
            FnKeyLock copy = new FnKeyLock();
            copy.reset = reset;
            copy.locked = locked;
            return copy;
        }
    }
}

/*
 * Keeps a set of FnStates flags in memory and moves it to and from the device through the
 * Calib.SystemLibNet.Api get and set calls. Read refreshes the field from the device. Write pushes
 * the field back or, when the reset flag from BaseKey is set, restores the default. ToString and
 * Parse round-trip the identifier, the flags and the reset flag joined by Separator.
 */
using System;

namespace CalmeRel.Samples.Keyboard {
    public sealed class FnKey : BaseKey {
        public const string Identifier = "SysSetFnKeyOperation";
        private const FnStates FnStatesDefault = FnStates.STATE_FN_NON;
        private FnStates data;

        public FnKey() {
            data = FnStatesDefault;
        }

        /// <summary>
        /// The getter is true only when every bit of state is set. For example, with data =
        /// STATE_FN_0|STATE_FN_2 (5), this[STATE_FN_0|STATE_FN_1] (3) is false because 5 &amp; 3 =
        /// 1. The setter ORs the bits in or masks them out.
        /// </summary>
        public bool this[FnStates state] {
            get {
                return (data & state) == state;
            }
            set {
                if (value) {
                    data |= state;
                } else {
                    data &= ~state;
                }
            }
        }

        public FnStates State {
            get {
                return data;
            }
            set {
                data = value;
            }
        }

        public override bool Read() {
            bool result = false;
            try {
                base.Read();
                int operation = Calib.SystemLibNet.Api.SysGetFnKeyOperation();
                // Accepts the device value only if it has no bits outside STATE_FN_ALL; for
                // example, 4 passes because 4 & STATE_FN_ALL is 4. Any other value resets data to
                // the default.
                if ((operation & (int)FnStates.STATE_FN_ALL) == operation) {
                    if ((int)data != operation) {
                        data = (FnStates)operation;
                    }
                    // Returns true only when at least one flag is set, so an all-clear value, a
                    // rejected value and an exception all give false.
                    if (data != FnStates.STATE_FN_NON) {
                        result = true;
                    }
                } else {
                    data = FnStatesDefault;
                }
            } catch (Exception) {
            }
            return result;
        }

        public override bool Write() {
            bool result = false;
            try {
                if (!reset) {
                    // The set call counts as successful only when it returns -1.
                    result = Calib.SystemLibNet.Api.SysSetFnKeyOperation((int)data) == -1;
                } else if (Calib.SystemLibNet.Api.SysSetFnKeyOperation((int)FnStatesDefault) == -1) {
                    data = FnStatesDefault;
                    reset = false;
                    result = true;
                }
            } catch (Exception) {
            }
            return result;
        }

        public override string ToString() {
            return string.Format("{0}{1}{2}{3}{4}", Identifier, Separator, data, Separator, reset);
        }

        public static FnKey Parse(string value) {
            FnKey result = null;
            if (value != null) {
                // Expects exactly three parts, as ToString writes them, but the first part is not
                // checked. Enum.Parse ignores case, and any parse failure makes Parse return null.
                string[] parts = value.Split(Separator);
                if (parts.Length == 3) {
                    try {
                        FnKey key = new FnKey();
                        key.data = (FnStates)Enum.Parse(typeof(FnStates), parts[1], true);
                        key.reset = bool.Parse(parts[2]);
                        result = key;
                    } catch (Exception) {
                    }
                }
            }
            return result;
        }

        public override bool Equals(object obj) {
            FnKey other = obj as FnKey;
            if (other == null) {
                return false;
            }
            return base.Equals(obj) && data == other.data;
        }

        public bool Equals(FnKey value) {
            return base.Equals(value) && data == value.data;
        }

        public override int GetHashCode() {
            return base.GetHashCode() ^ (int)data;
        }

        public override object Clone() {
            FnKey copy = new FnKey();
            copy.reset = reset;
            copy.data = data;
            return copy;
        }
    }
}

/*
 * Key input mode flags, marked Flags so that values combine with bitwise OR.
 */
using System;

namespace CalmeRel.Samples.Keyboard {
    [Flags]
    public enum InputModes : int {
        SYS_ENABLE_KEYMODE_NUM = 1,
        SYS_ENABLE_KEYMODE_ALPHA = 8,
        SYS_ENABLE_KEYMODE_ALPHAS = 16,
        SYS_ENABLE_KEYMODE_PHONE = 32,
    }
}

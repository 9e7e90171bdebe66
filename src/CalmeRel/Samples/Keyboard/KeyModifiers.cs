/*
 * Unsigned flag bits for key modifiers and keyboard device options. None means no bits are set,
 * and the other members combine with bitwise OR.
 */
using System;

namespace CalmeRel.Samples.Keyboard {
    [Flags]
    public enum KeyModifiers : uint {
        None = 0u,
        VF_PAGE = 256u,
        VF_NO_FIX_PAGE = 512u,
        VF_KANA = 1024u,
        VF_SHIFT = 2048u,
        VF_CONTROL = 4096u,
        VF_MENU = 8192u,
        VF_NO_KEY_UP = 16384u,
        VF_NOP = 32768u,
        VF_NOP_CLICK = 65536u,
        KEYBD_DEVICE_SILENT = 16777216u,
        KEYBD_DEVICE_SILENT_REPEAT = 33554432u,
    }
}

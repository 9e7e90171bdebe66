/*
 * Flags for function keys, one bit each from STATE_FN_0 to STATE_FN_9. STATE_FN_ALL is the mask
 * FnKey.Read uses to reject other bits.
 */
using System;

namespace CalmeRel.Samples.Keyboard {
    [Flags]
    public enum FnStates : int {
        STATE_FN_NON = 0,
        STATE_FN_0 = 1,
        STATE_FN_1 = 2,
        STATE_FN_2 = 4,
        STATE_FN_3 = 8,
        STATE_FN_4 = 16,
        STATE_FN_5 = 32,
        STATE_FN_6 = 64,
        STATE_FN_7 = 128,
        STATE_FN_8 = 256,
        STATE_FN_9 = 512,
        STATE_FN_ALL = 12287,
    }
}

namespace CalmeRel.Samples.Keyboard {
    /// <summary>
    /// Numbers for the terminal's physical keys.
    /// </summary>
    public enum KeyId : int {
        KEYID_LEFTTRIGGER = 0,
        KEYID_RIGHTTRIGGER = 1,
        KEYID_LEFT = 2,
        KEYID_RIGHT = 3,
        KEYID_CLEAR = 4,
        KEYID_ENTER = 5,
        KEYID_0 = 6,
        KEYID_1 = 7,
        KEYID_2 = 8,
        KEYID_3 = 9,
        KEYID_4 = 10,
        KEYID_5 = 11,
        KEYID_6 = 12,
        KEYID_7 = 13,
        KEYID_8 = 14,
        KEYID_9 = 15,
        KEYID_MULTI = 16,
        KEYID_FUNCTION = 17,
        KEYID_UP = 18,
        KEYID_DOWN = 19,
        KEYID_F1 = 20,
        KEYID_F2 = 21,
        KEYID_F3 = 22,
        KEYID_F4 = 23,
        KEYID_F5 = 24,
        KEYID_F6 = 25,
        KEYID_F7 = 26,
        KEYID_F8 = 27,
        KEYID_00 = 28,
        KEYID_HYPHEN = 29,
        KEYID_BS = 30,
        KEYID_PERIOD = 31,
        KEYID_INPUTMODE = 32,
        KEYID_CENTERTRIGGER = 33,
        KEYID_GUNTRIGGER = 34,
        KEYID_PROGRAM = 35,
        KEYID_LEFTDOWN = 36,
        KEYID_F9 = 37,
        KEYID_F10 = 38,
        KEYID_F11 = 39,
        KEYID_F12 = 40,
        KEYID_MENU = 41,
        /// <summary>
        /// Values are consecutive from zero, so each key's number is its position in this list.
        /// </summary>
        KEYID_LMULTI = 42,
        KEYID_RMULTI = 43,
    }
}

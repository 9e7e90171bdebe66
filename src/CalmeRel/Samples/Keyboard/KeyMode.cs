/*
 * Key input modes stored as short values. Unlike InputModes, these are not flags.
 */
namespace CalmeRel.Samples.Keyboard {
    public enum KeyMode : short {
        KEY_MODE_NUM = 1,
        KEY_MODE_ALPHA = 3,
        KEY_MODE_ALPHAS = 4,
    }
}

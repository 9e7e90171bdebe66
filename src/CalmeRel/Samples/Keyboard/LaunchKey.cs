/*
 * Four launch-path entries with consecutive int values, from zero to three.
 */
namespace CalmeRel.Samples.Keyboard {
    public enum LaunchKey : int {
        Fn7LaunchPath = 0,
        Fn8LaunchPath = 1,
        Fn9LaunchPath = 2,
        FnMenuLaunchPath = 3,
    }
}

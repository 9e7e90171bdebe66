/*
 * A disposable contract whose Init method takes a name and returns a bool.
 */
namespace KeybdEdit {
    internal interface IControlMutex : System.IDisposable {
        bool Init(string name);
    }
}

/// <summary>
/// One shared instance of T, made on first use.
/// </summary>
public class Singleton<T> where T : class, new() {
    private static T _ins;

    public static T Ins {
        get {
            if (_ins == null) {
                _ins = new T();
            }
            return _ins;
        }
    }
}

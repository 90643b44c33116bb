/*
 * Singleton facade, created lazily on first access to Instance. Its framework setup maps START_UP
 * to StartUpCommand, and StartUp sends that message once and then removes the mapping.
 */
using LuaFramework;

public class AppFacade : Facade {
    private static AppFacade _instance;
    public static AppFacade Instance {
        get {
            if (_instance == null) {
                _instance = new AppFacade();
            }
            return _instance;
        }
    }

    protected override void InitFramework() {
        base.InitFramework();
        RegisterCommand(NotiConst.START_UP, typeof(StartUpCommand));
    }

    public void StartUp() {
        SendMessageCommand(NotiConst.START_UP);
        RemoveMultiCommand(NotiConst.START_UP);
    }
}

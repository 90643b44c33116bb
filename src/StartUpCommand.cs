/*
 * Runs when START_UP is sent. After the environment check passes, it finds or creates the Game
 * root object and attaches AppView, which it keeps in AppConst.tempView. It then adds the timer,
 * coroutine and network components and registers the managers with the facade, SDKManager first
 * and GameManager last.
 */
using LuaFramework;
using UnityEngine;

public class StartUpCommand : ControllerCommand {

    public StartUpCommand() : base() {
    }

    public override void Execute(IMessage message) {
        // If the environment check fails, nothing is created or registered.
        if (!Util.CheckEnvironment()) return;
        GameObject gm = GameObject.Find(ManagerName.Game);
        // Made when the scene lacks it, as the components and managers below all go on it.
        if (gm == null)
        {
            gm = new GameObject(ManagerName.Game);
        }
        if (gm != null)
        {
            AppView tempView = gm.AddComponent<AppView>();
            AppConst.tempView = tempView;
        }
            
        gm.AddComponent<TimerManager>();
        gm.AddComponent<CoroutineManager>();
        gm.AddComponent<GameNetManager>();

        AppFacade.Instance.AddManager<SDKManager>(ManagerName.Sdk);
        AppFacade.Instance.AddManager<LuaManager>(ManagerName.Lua);
        AppFacade.Instance.AddManager<SoundManager>(ManagerName.Sound);
        AppFacade.Instance.AddManager<ThreadManager>(ManagerName.Thread);
        AppFacade.Instance.AddManager<ObjectPoolManager>(ManagerName.ObjectPool);
        AppFacade.Instance.AddManager<GameManager>(ManagerName.Game);
    }
}

// The engine's part of the start: it sets the data paths, creates the scene object "GameManager"
// with the start component on it, and runs frames at AppConst.GameFrameRate.
// Arguments: [--frames N] [--data DIR] [--persistent DIR] [--socket HOST:PORT]
using System.IO;
using System.Threading;
using LuaFramework;
using UnityEngine;

int frames = -1;
Application.dataPath = Path.GetFullPath("src");
for (int i = 0; i + 1 < args.Length; i += 2) {
    string value = args[i + 1];
    switch (args[i]) {
        case "--frames": frames = int.Parse(value); break;
        case "--data": Application.dataPath = Path.GetFullPath(value); break;
        case "--persistent": Application.persistentDataPath = Path.GetFullPath(value); break;
        case "--socket":
            AppConst.SocketAddress = value.Substring(0, value.LastIndexOf(':'));
            AppConst.SocketPort = int.Parse(value.Substring(value.LastIndexOf(':') + 1));
            break;
    }
}
Application.targetFrameRate = AppConst.GameFrameRate;
new GameObject(ManagerName.Game).AddComponent<Main>();
for (int frame = 0; frames < 0 || frame < frames; frame++) {
    EngineLoop.RunFrame();
    Thread.Sleep(1000 / AppConst.GameFrameRate);
}

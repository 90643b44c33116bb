/*
 * Static configuration shared across the framework. ManagerName holds the keys under which
 * StartUpCommand registers managers with the facade. AppConst holds build switches, paths and
 * server settings that other code reads. For example, LuaLoader copies LuaBundleMode into beZip,
 * and StartUpCommand fills tempView.
 */
using UnityEngine;

namespace LuaFramework {

    public class ManagerName {
        public const string Lua = "LuaManager";
        /// <summary>
        /// Game is both the key for GameManager and the name StartUpCommand looks up when it finds
        /// or creates the root object that carries the managers.
        /// </summary>
        public const string Game = "GameManager";
        public const string Timer = "TimeManager";
        public const string Sound = "SoundManager";
        public const string Panel = "PanelManager";
        public const string Resource = "ResourceManager";
        public const string Thread = "ThreadManager";
        public const string ObjectPool = "ObjectPoolManager";
        public const string Sdk = "SDKManager";
    }

    public class AppConst {
        public static int PlatformCode = 0;
        public static int DownLoadPlatformCode = 0;
        public static int VersionCode = 0;
        public static int BoundleCode = 0;
        public static bool NeedDownLoad = false;
        public static int VersionKey = 1;           // VersionKey (1 检测jb  9 直接下载）
        public static string CdnVersionText;
        public static string LocalVersionText;

        public static string AppMode = "noSdk";
        public const bool ExampleMode = true;                //例子模式
        public static bool DebugMode = true;                 //调试模式-用于内部测试
        public static bool UpdateMode = false;               //热更新开关
        public static bool LuaByteMode = true;               //Lua字节码模式
        public static bool LuaBundleMode = true;             //Lua代码AssetBundle模式

        public static string LuaTempDir = "Lua/";            //临时目录
        public static string FrameworkRoot {
            get {
                // With AppName set to "LuaFramework", this is Application.dataPath followed by
                // "/LuaFramework".
                return Application.dataPath + "/" + AppName;
            }
        }

        public const int TimerInterval = 1;
        public const int GameFrameRate = 30;                 //游戏帧频

        public const string AppName = "LuaFramework";               //应用程序名称
        /// <summary>
        /// Built at compile time from AppName, so it evaluates to "LuaFramework_".
        /// </summary>
        public const string AppPrefix = AppName + "_";              //应用程序前缀

        public static string WebUrl = "http://203.0.113.10:40000/";   //测试更新地址
        public static string FrameworkScriptRoot {
                get {
                    // Same pattern with a Script folder in between, giving dataPath +
                    // "/Script/LuaFramework".
                    return Application.dataPath + "/Script/" + AppName;
                }
        }
        public static string CDN_URL = "http://cdn.game.example/";
        public static string CDNDirectoryName = "android/StreamingAssets/";    //CDN资源文件夹名称
        public static string UserId = string.Empty; //用户ID
        public const string ExtName = ".assetbundle";             //素材扩展名
        public const string AssetDir = "StreamingAssets";            //游戏资源目录

        public static int SocketPort = 0;                     //Socket服务器端口
        public static string SocketAddress = string.Empty; //Socket服务器地址

        /// <summary>
        /// 公用resource 管理当前界面 判断是否回收
        /// </summary>
        public static AppView tempView;
    }
}

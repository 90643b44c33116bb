/*
 * Bridges a view to the Lua table named after its GameObject. Each Unity lifecycle or click hook
 * becomes Util.CallMethod with the matching function name, and on destroy a view marked rootAb
 * releases its bundle reference through PanelManager.
 */
using UnityEngine;

namespace LuaFramework
{

    /// <summary>
    /// lua ui组件
    /// </summary>
    public class LuaBehaviour : LuaBaseView {
        //table绑定的ab key  
        [HideInInspector]
        public bool rootAb = false;
        //该ui对应的ab,绑定该table的ab key
        [HideInInspector]
        public string pathName = string.Empty;

        public LuaBehaviour()
        {
        }

        protected override void Awake()
        {
            // The base Awake runs first, so the child cache is built before Lua's Awake runs and
            // can use GetGameObject.
            base.Awake();
            Util.CallMethod(name, "Awake", gameObject);
        }

        protected void Start()
        {
            Util.CallMethod(name, "Start");
        }

        protected void OnClick()
        {
            Util.CallMethod(name, "OnClick");
        }

        protected void OnClickEvent(GameObject go)
        {
            Util.CallMethod(name, "OnClick", go);
        }

        protected override void OnDestroy()
        {
            // Lua's OnDestroy runs before the base method disposes the stored callbacks, so Lua
            // can still use them during its own cleanup.
            Util.CallMethod(name, "OnDestroy");
            base.OnDestroy();
            if (rootAb)
            {
                Singleton<PanelManager>.Ins.CutLuaRef(pathName);
            }
        }

        public void Show()
        {
            Util.CallMethod(name, "Show");
        }
    }
}

/*
 * Base MonoBehaviour for Lua-driven UI views. On Awake it walks the child hierarchy once and
 * caches every descendant under its slash-joined path, so the getters resolve names from that
 * cache and fall back to Transform.Find. The getters return, add or swap UI components, and the
 * event helpers hook Unity UI events or EventTriggerListener delegates to LuaFunction callbacks.
 * Each function handed to a helper is stored in LuaCallBack, keyed by the target object or by an
 * (object, suffix) tuple, so RemoveClick and ClearClick can Dispose it. ClearClick runs on
 * destroy. Storage uses Dictionary.Add, so a second function under an existing key throws unless
 * the method removes the first one.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace LuaFramework
{
    //Lua的Behaviour基类,提供Lua常用到的接口
    public class LuaBaseView : MonoBehaviour
    {
        /// <summary>
        /// Lua方法回调，用于管理lua方法回调
        /// </summary>
        Dictionary<object, LuaFunction> LuaCallBack = new Dictionary<object, LuaFunction>();
        /// <summary>
        /// Keys are paths relative to this view. A child "Panel" with a child "Btn" gives the keys
        /// "Panel" and "Panel/Btn". The cache is filled only in Awake, so objects added later are
        /// reached only through the Transform.Find fallback.
        /// </summary>
        public Dictionary<string, GameObject> gameObjectDic = new Dictionary<string, GameObject>();
        public LuaBaseView()
        {
        }

        protected virtual void Awake()
        {
            SetGameObjectList();
        }

        /// <summary>
        /// Checks the cache first, then falls back to Transform.Find, which takes the same slash
        /// path syntax. Returns null when neither finds the object.
        /// </summary>
        public GameObject GetGameObject(string name = null)
        {
            if (gameObjectDic.ContainsKey(name))
            {
                return gameObjectDic[name];
            }
            Transform transform = base.transform.Find(name);
            if (transform == null)
            {
                return null;
            }
            GameObject go = transform.gameObject;
            return go;
        }

        /// <summary>
        /// Adds a RadarChart when the object has none, so a resolved name always yields a chart.
        /// Exceptions are printed and give null.
        /// </summary>
        public RadarChart GetRadar(string name)
        {
            try
            {
                GameObject go = GetGameObject(name);
                if (go != null)
                {
                    RadarChart radar = go.GetComponent<RadarChart>();
                    if (radar == null)
                    {
                        radar = go.AddComponent<RadarChart>();
                    }
                    return radar;
                }
            }
            catch (Exception e)
            {
                print(e.ToString());
            }
            return null;
        }

        /// <summary>
        /// Returns null both when the name does not resolve and when the object has no Image.
        /// </summary>
        public Image GetImage(string name)
        {
            GameObject go = GetGameObject(name);
            if (go != null)
            {
                Image image = go.GetComponent<Image>();
                return image;
            }
            return null;
        }

        public Text GetText(string name)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
            {
                return null;
            }
            Text text = go.GetComponent<Text>();
            return text;
        }

        /// <summary>
        /// Swaps the object's Text for an InlineText. Only alignment, both overflow modes, font,
        /// font size and colour are carried over; the displayed string and other Text settings are
        /// not copied. The object must carry a Text, or reading its alignment throws.
        /// </summary>
        public InlineText GetInlineText(string name)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
            {
                return null;
            }
            Text text = go.GetComponent<Text>();
            var align = text.alignment;
            var h = text.horizontalOverflow;
            var v = text.verticalOverflow;
            var f = text.font;
            var s = text.fontSize;
            var c = text.color;
            // DestroyImmediate removes the Text at once, not at the end of the frame, so it is
            // already gone when InlineText is added on the next line.
            DestroyImmediate(text);
            InlineText intext = go.AddComponent<InlineText>();

            intext.alignment = align;
            intext.horizontalOverflow = h;
            intext.verticalOverflow = v;
            intext.font = f;
            intext.fontSize = s;
            intext.color = c;
            return intext;
        }

        /// <summary>
        /// Adds a new SpriteGraphic on every call without looking for an existing one;
        /// GetInlineManager below does the same with InlineManager.
        /// </summary>
        public SpriteGraphic GetSpriteGraphic(string name)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
            {
                return null;
            }
            SpriteGraphic spriteGraphic = go.AddComponent<SpriteGraphic>();
            return spriteGraphic;
        }

        public InlineManager GetInlineManager(string name)
        {
            GameObject go = GetGameObject(name);
            if (go == null)
            {
                return null;
            }
            InlineManager inlineManager = go.AddComponent<InlineManager>();
            return inlineManager;
        }

        /// <summary>
        /// The name must resolve to an object. The callback is stored under the object, so
        /// registering a second callback for the same object throws from Dictionary.Add.
        /// </summary>
        public InputField GetInputField(string name, LuaFunction valueChangeFun = null)
        {
            GameObject gameObject = GetGameObject(name);
            InputField inputField = gameObject.GetComponent<InputField>();
            if (inputField != null && valueChangeFun != null)
            {
                LuaCallBack.Add(gameObject, valueChangeFun);
                // The listener ignores the new text and calls the Lua function with no arguments
                // on every change.
                inputField.onValueChanged.AddListener((string a) => {
                    valueChangeFun.Call();
                });
            }
            return inputField;
        }

        /// <summary>
        /// Resolves the object, adds a Button and, when asked, a single ButtonEffect if they are
        /// missing, then hands off to AddClick. With luaFun null, AddClick returns before touching
        /// any listeners. Any exception is logged and the method returns null.
        /// </summary>
        public Button GetButton(string name = null, LuaFunction luaFun = null, bool isAddButtonEffect = false, string audioName = "btn_click", float volume = 1000)
        {
            try
            {
                GameObject go = GetGameObject(name);
                if (go == null)
                {
                    return null;
                }
                Button button = go.GetComponent<Button>();
                if (button == null)
                {
                    button = go.AddComponent<Button>();
                }
                if (isAddButtonEffect)
                {
                    ButtonEffect buttonEffect = go.GetComponent<ButtonEffect>();
                    if (buttonEffect == null)
                    {
                        go.AddComponent<ButtonEffect>();
                    }
                }
                AddClick(go, luaFun, audioName, volume);
                return button;
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
            return null;
        }

        /// <summary>
        /// Adds a Toggle if none exists before AddToggleClick reads it. The isAddToggleEffect flag
        /// has no effect here. Exceptions are logged and return null.
        /// </summary>
        public Toggle GetToggle(string name = null, LuaFunction luaFun = null, bool isAddToggleEffect = false, string audioName = "btn_click", float volume = 1000)
        {
            try
            {
                GameObject go = GetGameObject(name);
                if (go == null)
                {
                    return null;
                }
                Toggle toggle = go.GetComponent<Toggle>();
                if (toggle == null)
                {
                    toggle = go.AddComponent<Toggle>();
                }
                if (isAddToggleEffect)
                {
                }
                AddToggleClick(go, luaFun, audioName, volume);
                return toggle;
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
            return null;
        }

        /// <summary>
        /// This getter and the ones after it have no null check, so the name must resolve; a
        /// missing object makes GetComponent throw NullReferenceException. A present object without
        /// the component returns null.
        /// </summary>
        public Slider GetSlider(string name)
        {
            GameObject go = GetGameObject(name);
            Slider slider = go.GetComponent<Slider>();
            return slider;
        }

        public ScrollRect GetScrollRect(string name)
        {
            GameObject go = GetGameObject(name);
            ScrollRect scrollRect = go.GetComponent<ScrollRect>();
            return scrollRect;
        }

        public GridLayoutGroup GetGridLayoutGroup(string name)
        {
            GameObject go = GetGameObject(name);
            GridLayoutGroup gridLayoutGroup = go.GetComponent<GridLayoutGroup>();
            return gridLayoutGroup;
        }

        public Scrollbar GetScrollbar(string name)
        {
            GameObject go = GetGameObject(name);
            Scrollbar scrollbar = go.GetComponent<Scrollbar>();
            return scrollbar;
        }

        public ContentSizeFitter GetContentSizeFitter(string name)
        {
            GameObject go = GetGameObject(name);
            ContentSizeFitter contentSizeFitter = go.GetComponent<ContentSizeFitter>();
            return contentSizeFitter;
        }

        public LayoutElement GetLayoutElement(string name)
        {
            GameObject go = GetGameObject(name);
            LayoutElement layoutElement = go.GetComponent<LayoutElement>();
            return layoutElement;
        }

        /// <summary>
        /// 找到并缓存所有目标,用GetGameObject查找更快
        /// </summary>
        public void SetGameObjectList()
        {
            Recursive(gameObject);
        }

        /// <summary>
        /// Depth-first walk. Direct children are keyed by their bare name because parentName starts
        /// empty, and deeper levels add "parent/". The root itself is not cached. Siblings with the
        /// same name map to one key, and the last one visited wins.
        /// </summary>
        void Recursive(GameObject parentGameObject, string parentName = "")
        {
            foreach (Transform t in parentGameObject.transform)
            {
                gameObjectDic[parentName + t.name] = t.gameObject;
                Recursive(t.gameObject, parentName + t.name + "/");
            }
        }

        //所有按钮添加这个方法无按钮效果====================
        public void TriggerClick(GameObject go, LuaFunction luafunc)
        {
            if (go == null || luafunc == null)
            {
                return;
            }
            // Dictionary.Add throws if a callback is already stored under this object.
            LuaCallBack.Add(go, luafunc);
            EventTriggerListener.Get(go, "sys/gongnenganniu", 0, true).onClick = (GameObject btn) =>
            {
                luafunc.Call<GameObject>(btn);
            };
        }

        /// <summary>
        /// 按住和抬起事件方法接口
        /// </summary>
        /// <param name="go"></param>
        /// <param name="downLuafunc"></param>
        /// <param name="upLuafunc"></param>
        public void TriggerDownAndUp(GameObject go, LuaFunction downLuafunc = null, LuaFunction upLuafunc = null)
        {
            if (go == null)
            {
                return;
            }

            // Tuple keys are separate from the bare object key. The ContainsKey checks make a
            // repeat registration a silent no-op that keeps the first function, unlike
            // TriggerDrap, which throws. RemoveClick does not release these functions; only
            // ClearClick does.
            if (upLuafunc != null && !LuaCallBack.ContainsKey((go, "_up")))
            {
                LuaCallBack.Add((go, "_up"), upLuafunc);
                EventTriggerListener.Get(go, "sys/gongnenganniu", 0, true).onUp = (GameObject btn) =>
                {
                    upLuafunc.Call<GameObject>(btn);
                };
            }

            if (downLuafunc != null && !LuaCallBack.ContainsKey((go, "_down")))
            {
                LuaCallBack.Add((go, "_down"), downLuafunc);
                EventTriggerListener.Get(go, "sys/gongnenganniu", 0, true).onDown = (GameObject btn) =>
                {
                    downLuafunc.Call<GameObject>(btn);
                };
            }
        }

        /// <summary>
        /// The keys pair the object with "_onDrag", "_onEndDrag" and "_onEnter". There is no
        /// ContainsKey guard, so registering the same kind twice for one object throws.
        /// </summary>
        public void TriggerDrap(GameObject go, LuaFunction onDrag = null, LuaFunction onEndDrag = null, LuaFunction onEnter = null)
        {
            if (go == null)
            {
                return;
            }

            if (onDrag != null)
            {
                LuaCallBack.Add((go, "_onDrag"), onDrag);
                EventTriggerListener.Get(go, "sys/gongnenganniu", 0, true).onDrag = (UnityEngine.EventSystems.PointerEventData eventData) =>
                {
                    onDrag.Call(eventData);
                };
            }

            if (onEndDrag != null)
            {
                LuaCallBack.Add((go, "_onEndDrag"), onEndDrag);
                EventTriggerListener.Get(go, "sys/gongnenganniu", 0, true).onEndDrag = (UnityEngine.EventSystems.PointerEventData eventData) =>
                {
                    onEndDrag.Call(eventData);
                };
            }

            if (onEnter != null)
            {
                LuaCallBack.Add((go, "_onEnter"), onEnter);
                EventTriggerListener.Get(go, "sys/gongnenganniu", 0, true).onEnter = (GameObject obj) =>
                {
                    onEnter.Call<GameObject>(obj);
                };
            }
        }
        /// <summary>
        /// [触发]=>Button
        /// </summary>
        public void AddClick(GameObject go, LuaFunction luafunc, string audioName = "btn_click", float volume = 1000)
        {
            if (go == null || luafunc == null)
            {
                return;
            }
            // Releases any function already stored under this name so the Add below does not throw
            // on a repeat call, and drops the listeners already on onClick, so the new function
            // replaces the old one.
            RemoveClick(go);
            go.GetComponent<Button>().onClick.RemoveAllListeners();
            LuaCallBack.Add(go, luafunc);
            go.GetComponent<Button>().onClick.AddListener(() => {
                AppFacade.Instance.GetManager<SoundManager>(ManagerName.Sound).PlayAudio(audioName, 0, volume* 10.0f);
                luafunc.Call(go);
            });
        }

        /// <summary>
        /// [触发]=>Toggle
        /// </summary>
        public void AddToggleClick(GameObject go, LuaFunction luafunc, string audioName = "btn_click", float volume = 1000)
        {
            if (go == null || luafunc == null)
            {
                return;
            }
            // Like AddClick, the function and listeners of an earlier call are released first.
            RemoveClick(go);
            go.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            LuaCallBack.Add(go, luafunc);
            go.GetComponent<Toggle>().onValueChanged.AddListener((bool a) => {
                AppFacade.Instance.GetManager<SoundManager>(ManagerName.Sound).PlayAudio(audioName, 0, volume * 10.0f);
                luafunc.Call(go);
            });
        }

        /// <summary>
        /// Stored under the object with no RemoveClick first, so a second call for the same object
        /// throws. The ScrollRect's content and viewport must be set, because the listener reads
        /// both.
        /// </summary>
        public void AddScrollValueChange(GameObject go, LuaFunction luafunc)
        {
            if (go == null || luafunc == null)
            {
                return;
            }
            LuaCallBack.Add(go, luafunc);
            float _scrollTime = 0.2f;
            var rect = go.GetComponent<ScrollRect>();
            rect.onValueChanged.AddListener((Vector2 a) => {
                // The throttle counter is captured once per registration and starts at 0.2. Each
                // change event subtracts deltaTime and returns while the counter is still
                // positive. Once it is spent, one call goes through and the counter resets to 0.1.
                // It decays only when events arrive: at 60 fps, about twelve events are swallowed
                // before the first call.
                if (_scrollTime > 0.0f) { _scrollTime -= Time.deltaTime; return; }
                _scrollTime = 0.1f;
                // Example: content at localPosition.y -300 and a viewport 600 tall give height 300
                // and height2 300 - 600 + 5 = -295. Both values go to Lua.
                float height = -rect.content.transform.localPosition.y;
                float height2 = height - rect.viewport.sizeDelta.y + 5f;
                luafunc.Call(height, height2);
            });
        }

        /// <summary>
        /// 清理单个按钮的事件
        /// </summary>
        public void RemoveClick(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            LuaFunction luafunc = null;
            if (LuaCallBack.TryGetValue(go, out luafunc))
            {
                luafunc.Dispose();
                luafunc = null;
                LuaCallBack.Remove(go);
            }
        }

        /// <summary>
        /// 清理所有按钮事件
        /// </summary>
        public void ClearClick()
        {
            foreach (var de in LuaCallBack)
            {
                if (de.Value != null)
                {
                    de.Value.Dispose();
                }
            }
            LuaCallBack.Clear();
        }

        /// <summary>
        /// Reuses or adds an HToggle. If a group object is given, it reuses or adds an HToggleGroup
        /// there, turning on enableBack only for a group created here. The child named by graphic
        /// must exist, or Find returns null and the next line throws. The colour strings are
        /// "r,g,b" values from 0 to 255, and they are applied only when textName is given. For
        /// example, "186,215,255" becomes roughly (0.73, 0.84, 1.0), with alpha defaulting to 1.
        /// The toggle always ends turned off.
        /// </summary>
        public void AddHToggle(GameObject toggle, GameObject toggleGroup = null, string graphic = "Checkmark", string textName = "", string normal = "186,215,255", string select = "255,255,255")
        {
            HToggle hToggle = toggle.GetComponent<HToggle>();
            if (hToggle == null)
            {
                hToggle = toggle.AddComponent<HToggle>();
            }
            if (toggleGroup != null)
            {
                HToggleGroup hToggleGroup = toggleGroup.GetComponent<HToggleGroup>();
                if (hToggleGroup == null)
                {
                    hToggleGroup = toggleGroup.AddComponent<HToggleGroup>();
                    hToggleGroup.enableBack = true;
                }
                hToggle.group = hToggleGroup;
            }
            GameObject go = toggle.transform.Find(graphic).gameObject;
            hToggle.graphic = go.GetComponent<Image>();
            if (textName != string.Empty)
            {
                Transform textTransform = toggle.gameObject.transform.Find(textName);
                hToggle.label = textTransform.gameObject.GetComponent<Text>();

                // color
                string[] normalArray = normal.Split(',');
                hToggle.showColor = new Color(float.Parse(normalArray[0]) / 255f, float.Parse(normalArray[1]) / 255f, float.Parse(normalArray[2]) / 255f);

                string[] selectArray = select.Split(',');
                hToggle.selectColor = new Color(float.Parse(selectArray[0]) / 255f, float.Parse(selectArray[1]) / 255f, float.Parse(selectArray[2]) / 255f);
            }
            hToggle.isOn = false;
        }

        /// <summary>
        /// Reuses or adds the group component, turning on enableBack only when it creates the
        /// group. With a function given, each selection plays the click sound at volume times ten
        /// and forwards the selected index and object to Lua.
        /// </summary>
        public HToggleGroup AddHToggleClick(GameObject toggleGroup, LuaFunction luafunc = null, string audioName = "btn_click", float volume = 1000)
        {
            if (toggleGroup == null)
            {
                return null;
            }
            HToggleGroup hToggleGroup = toggleGroup.GetComponent<HToggleGroup>();
            if (hToggleGroup == null)
            {
                hToggleGroup = toggleGroup.AddComponent<HToggleGroup>();
                hToggleGroup.enableBack = true;
            }

            if (luafunc != null)
            {
                // Stored under the group, so registering it twice throws.
                LuaCallBack.Add(toggleGroup, luafunc);
                hToggleGroup.onValueChanged.AddListener((int index, GameObject obj) => {
                    AppFacade.Instance.GetManager<SoundManager>(ManagerName.Sound).PlayAudio(audioName, 0, volume * 10.0f);
                    luafunc.Call(index, obj);
                });
            }
            return hToggleGroup;
        }

        /// <summary>
        /// 设置置灰
        /// </summary>
        /// <param name="go"></param>    
        /// <param name="isGray"></param>
        public void SetGrayState(GameObject go, bool isGray, bool includeChildren = true)
        {
            UIGray.SetGrayState(go, isGray, includeChildren);
        }

        /// <summary>
        /// 销毁时执行
        /// </summary>
        protected virtual void OnDestroy()
        {
            // Subclasses that override OnDestroy must call this base method, or their stored Lua
            // functions are never disposed.
            ClearClick();
        }
    }
}

/*
 * Wraps Unity scene loading for Lua. Init registers a Lua callback that receives every loaded
 * scene. Asynchronous loads wait until SetallowSceneActivation releases them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LuaInterface;
using UnityEngine.Events;

public class SManager : Singleton<SManager>
{
    LuaFunction luafunc; //切换场景的回调
    private bool isGameStart = false;
    public AsyncOperation asopen;
    public void Init(LuaFunction luaf=null)
    {
        luafunc = luaf;
        // Each Init call adds another subscription, so calling it twice runs the callback twice
        // per load.
        SceneManager.sceneLoaded += HandleSceneSwitched;
    }

    void HandleSceneSwitched(Scene scene, LoadSceneMode lsm)
    {
        if (scene.name == "main" && !isGameStart)
        {
            isGameStart = true;
        }
        if (luafunc != null)
        {
            luafunc.Call(scene);
        }
    }
    /// <summary>
    /// 切换场景
    /// </summary>
    /// <param name="name"></param>
    public void SwitchScene(string name)
    {
        SceneManager.LoadScene(name);
    }

    public void SwitchSceneAsync(string name)
    {
        asopen = SceneManager.LoadSceneAsync(name);
        // Held at false, the load stops short of activating. SetallowSceneActivation must follow
        // this call, since asopen is unset before it.
        asopen.allowSceneActivation = false;
    }
    /// <summary>
    /// 自动加载场景
    /// </summary>
    public void SetallowSceneActivation()
    {
        asopen.allowSceneActivation = true;
    }
    public string GetSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }
}

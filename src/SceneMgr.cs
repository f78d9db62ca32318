/*
 * Tracks the active scene object and drives transitions between scenes. TransferToScene checks the
 * request, builds the next SceneBase with FactoryCreateScene, calls ExitScene on the current scene
 * and starts Unity's scene load. The sceneLoaded event then runs a coroutine that swaps in the new
 * scene, waits for its ClearBeforeEnterScene, calls EnterScene, marks the state Loaded and invokes
 * the caller's callback. The pending scene, session and callback are kept in fields between these
 * two halves, which is why a second request is refused while State is Loading.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMgr : MonoBehaviour
{
    /// <summary>
    /// Only the first Awake sets this field. The GameObject survives scene loads through
    /// DontDestroyOnLoad.
    /// </summary>
    public static SceneMgr _instance;
    AsyncOperation async;
    SceneBase m_LastScene;
    SceneBase m_NextScene;
    Action<SceneSession> m_LoadedCallBack;
    SceneSession m_TransferSession;
    bool isInit;

    public static SceneMgr Instance
    {
        get{ return _instance;}
    }

    public SceneBase CurrentScene { get; private set; }
    public SceneName CurrentSceneName
    {
        get { return CurrentScene.Name; }
    }

    public SceneState State { get; private set; }

    public enum SceneErrorCode
    {
        OK,
        SameScene,
        Loading
    }

    public enum SceneState
    { 
        Loading,
        Loaded
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
        m_LastScene = null;
        State = SceneState.Loaded;
        // Starting with a SceneStart object gives the first transfer a CurrentScene to exit.
        CurrentScene = FactoryCreateScene(SceneName.Start);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }


    /// <param name="toUIName">to界面的名字</param>
    /// <param name="loadedFinishCallBack">新场景加载完的回调</param>
    /// <param name="needLoading">是否需要loading, 默认加载</param>
    /// <param name="parameter">新场景传参</param>
    public SceneErrorCode TransferToScene(SceneName sceneName, string toUIName, Action<SceneSession> loadedFinishCallBack = null,bool needLoading = true, object parameter = null, bool needLoadingHide = true)
    {
        return TransferToScene(sceneName, loadedFinishCallBack, needLoading, parameter, toUIName, needLoadingHide);

    }

    public SceneErrorCode TransferToScene(SceneName sceneName, Action<SceneSession> loadedFinishCallBack = null, bool needLoading = true, object parameter = null, string toUIName = null, bool needLoadingHide = true)
    {
        SceneSession session = new SceneSession();
        session.CurrentSceneName = sceneName;
        session.Parameter = parameter;
        session.ToUIName = toUIName;
        session.IsNeedLoading = needLoading;
        session.IsNeedLoadingHide = needLoadingHide;
        return TransferToScene(sceneName, loadedFinishCallBack, session);
    }

    SceneErrorCode TransferToScene(SceneName sceneName, Action<SceneSession> loadedFinishCallBack, SceneSession session)
    {
        // A request for the scene that is already current is rejected before any state changes. So
        // is a request made while a load is still pending.
        if (CurrentScene != null && CurrentScene.Name == sceneName)
        {
            Debug.LogError("SceneErrorCode.SameScene");
            return SceneErrorCode.SameScene;
        }

        if (State == SceneState.Loading)
        {
            Debug.LogError("SceneErrorCode.Loading");
            return SceneErrorCode.Loading;
        }

        State = SceneState.Loading;
        m_NextScene = FactoryCreateScene(sceneName);
        m_LoadedCallBack = loadedFinishCallBack;
        m_TransferSession = session;
        // Replaces the requested name with the name of the scene being left, so the new scene's
        // EnterScene can see where it came from. SceneLogin branches on this value.
        m_TransferSession.CurrentSceneName = CurrentScene.Name;
        if (session.IsNeedLoading)
        {
            ApplicationFacade.Instance.SendNotification("LoadingShow");
        }
        CurrentScene.ExitScene(m_TransferSession);
        SceneManager.LoadScene(m_NextScene.ResName);
        return SceneErrorCode.OK;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // The first sceneLoaded event after Awake is skipped. Only later loads are treated as the
        // completion of a TransferToScene.
        if (isInit)
        {
            StartCoroutine(StartSceneLoadCor(scene, mode));
            return;
        }
        isInit = true;
    }

    IEnumerator StartSceneLoadCor(Scene scene, LoadSceneMode mode)
    {
        m_LastScene = CurrentScene;
        CurrentScene = m_NextScene;
        m_NextScene = null;

        if (CurrentScene == null)
        {
            yield return null;
        }
        else
        {
            yield return CurrentScene.ClearBeforeEnterScene(m_TransferSession);
            CurrentScene.EnterScene(m_TransferSession);
            State = SceneState.Loaded;

            if (m_TransferSession.IsNeedLoadingHide)
            {
                ApplicationFacade.Instance.SendNotification("LoadingDestroy");
            }
            // The callback and session are copied to locals and the fields cleared before the
            // callback runs. This way, a callback that starts another transfer does not have its
            // new state wiped.
            var callBackFun = m_LoadedCallBack;
            var session = m_TransferSession;
            m_TransferSession = null;
            if (callBackFun != null)
            {
                m_LoadedCallBack = null;
                callBackFun(session);
                MonoSingleton<DeviceInfoManager>.Instance.CheckSceneCameraQualityState();
            }
        }
    }

    /// <summary>
    /// Unknown names log an error and return null.
    /// </summary>
    public SceneBase FactoryCreateScene(SceneName sceneName)
    {
        SceneBase sceneBase = null;
        switch (sceneName)
        {
            case SceneName.LoginTest:
                sceneBase = new SceneLoginTest();
                break;
            case SceneName.Login:
                sceneBase = new SceneLogin();
                break;
            case SceneName.Hall:
                sceneBase = new SceneHall();
                break;
            case SceneName.Game:
                sceneBase = new SceneGame();
                break;
            case SceneName.Start:
                sceneBase = new SceneStart();
                break;

            default:
                Debug.LogError("error, no found sceneName = " + sceneName);
                break;
        }

        return sceneBase;
    }
}

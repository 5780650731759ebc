/*
 * Opens and closes dialog screens by indexing Scenes with the SceneName value, so Scenes must hold
 * one screen per name in enum order. ChangeTo closes every shown screen, then opens the named one,
 * then runs the callback.
 */
using System;
using UnityEngine;

public class SceneManager : MonoBehaviour
{
    public static SceneManager instance;

    public enum SceneName
    {
        Success,
        GoldReward,
        Daily,
        RateUs,
        Menu,
        Theme,
        ThemeTip,
        ThemeBuyTip,
        ThemeBuyTipNoSale,
        ThemeWatchTip,
        TryOutOfDate
    }

    // One screen per SceneName, in its order.
    public SceneCtrl[] Scenes;

    void Awake()
    {
        instance = this;
    }

    public void OpenScene(SceneName _name)
    {
        Scenes[(int)_name].OpenScene();
    }

    public void CloseScene(SceneName _name)
    {
        Scenes[(int)_name].CloseScene();
    }

    public void ChangeTo(SceneName _name, Action _callback)
    {
        foreach (SceneCtrl scene in Scenes)
        {
            // Only shown screens get CloseScene, so an override's closing steps never run for a
            // hidden screen.
            if (scene.gameObject.activeSelf)
            {
                scene.CloseScene();
            }
        }
        OpenScene(_name);
        if (_callback != null)
        {
            _callback();
        }
    }
}

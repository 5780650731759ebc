using System;
using UnityEngine;

public class DailyScene : SceneCtrl
{
    public static DailyScene instance;

    public static bool Bo_DailyChallenge = false;

    // Today's solved daily puzzles, 0 to 5.
    public static int DailyLv
    {
        get { return PlayerPrefs.GetInt("DailyLv" + DateTime.Today.ToString("yyyyMMdd"), 0); }
        set { PlayerPrefs.SetInt("DailyLv" + DateTime.Today.ToString("yyyyMMdd"), value); }
    }

    void Awake()
    {
        instance = this;
    }

    public void BuildDailyGame()
    {
        if (DailyLv > 4) return;
        string[][] _levels = GameScene.Levels;
        int _n = DateTime.Today.DayOfYear * 5 + DailyLv;
        string[] _chapter = _levels[_n % _levels.Length];
        GameScene.CurrentGameData = new GameData { Letters = _chapter[_n / _levels.Length % _chapter.Length] };
        Bo_DailyChallenge = true;
        SceneManager.instance.CloseScene(SceneManager.SceneName.Daily);
    }
}

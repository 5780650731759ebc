/*
 * Picks one level for each of the day's five daily puzzles from the date and today's solved count.
 * It stores the level as the current game, flags the challenge and closes the Daily screen.
 */
using System;
using UnityEngine;

public class DailyScene : SceneCtrl
{
    // The Daily screen that SceneManager holds, awake or not.
    public static DailyScene instance
    {
        get { return (DailyScene)SceneManager.instance.Scenes[(int)SceneManager.SceneName.Daily]; }
    }

    public static bool Bo_DailyChallenge = false;

    // Today's solved daily puzzles, 0 to 5.
    public static int DailyLv
    {
        get { return PlayerPrefs.GetInt("DailyLv" + DateTime.Today.ToString("yyyyMMdd"), 0); }
        set { PlayerPrefs.SetInt("DailyLv" + DateTime.Today.ToString("yyyyMMdd"), value); }
    }

    public void BuildDailyGame()
    {
        if (DailyLv > 4) return;
        string[][] _levels = GameScene.Levels;
        // With DayOfYear 10, DailyLv 2 and 4 chapters of 3 levels: n is 52, the chapter is 52 % 4
        // = 0 and the level is 52 / 4 % 3 = 1.
        int _n = DateTime.Today.DayOfYear * 5 + DailyLv;
        string[] _chapter = _levels[_n % _levels.Length];
        GameScene.CurrentGameData = new GameData { Letters = _chapter[_n / _levels.Length % _chapter.Length] };
        Bo_DailyChallenge = true;
        SceneManager.instance.CloseScene(SceneManager.SceneName.Daily);
    }
}

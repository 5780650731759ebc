/*
 * Loads the chapters of levels once from the Levels JSON resource, and builds a level from a
 * chapter_level key. Build stores that level's letters as CurrentGameData, saves the key and
 * clears the daily flag.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class GameData
{
    public string Letters;
}

public class GameScene : MonoBehaviour
{
    public static GameScene instance;

    public static GameData CurrentGameData;

    public Text Text_Tip;

    private static string[][] levels;

    // Chapters of levels; each level is its letters.
    public static string[][] Levels
    {
        get
        {
            if (levels == null)
            {
                levels = JsonConvert.DeserializeObject<string[][]>(Resources.Load<TextAsset>("Levels").text);
            }
            return levels;
        }
    }

    // "chapter_level"
    public static string CurrentLevel
    {
        get { return PlayerPrefs.GetString("CurrentLevel", "1_1"); }
        set { PlayerPrefs.SetString("CurrentLevel", value); }
    }

    void Awake()
    {
        instance = this;
        Build(CurrentLevel);
    }

    public static GameData LoadData(string _level)
    {
        string[] _lv = _level.Split('_');
        // Both parts count from 1, so 2_3 gives Levels[1][2]; a key outside the data throws.
        return new GameData { Letters = Levels[int.Parse(_lv[0]) - 1][int.Parse(_lv[1]) - 1] };
    }

    public void Build(string _level)
    {
        CurrentGameData = LoadData(_level);
        CurrentLevel = _level;
        // Building a normal level ends any daily challenge.
        DailyScene.Bo_DailyChallenge = false;
    }

    public void ShowTip(string _text)
    {
        Text_Tip.text = _text;
        Text_Tip.gameObject.SetActive(true);
    }
}

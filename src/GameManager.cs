/*
 * Keeps gold, the chosen theme and the no-ads flag in PlayerPrefs; setting gold or the theme
 * raises its static event so that listeners can refresh. Awake stamps the sale's end once, and
 * ends an expired trial by clearing ChapterPay1, restoring the theme saved under beforeChapter and
 * opening TryOutOfDate.
 */
using System;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public enum DataType
    {
        Gold
    }

    public static event Action<DataType> CheckDataEvent;
    public static event Action CheckTheme;

    public static int Gold
    {
        get { return PlayerPrefs.GetInt("Gold", 0); }
        set
        {
            PlayerPrefs.SetInt("Gold", value);
            if (CheckDataEvent != null) CheckDataEvent(DataType.Gold);
        }
    }

    public static int ThemeID
    {
        get { return PlayerPrefs.GetInt("ThemeID", 1); }
        set
        {
            PlayerPrefs.SetInt("ThemeID", value);
            if (CheckTheme != null) CheckTheme();
        }
    }

    public static bool Bo_NoAdv
    {
        get { return PlayerPrefs.GetInt("Bo_NoAdv", 0) == 1; }
        set { PlayerPrefs.SetInt("Bo_NoAdv", value ? 1 : 0); }
    }

    // The end of the theme sale: 24 hours after the first start.
    public static DateTime ThemeBuyTime
    {
        // Throws if the key was never set, because GetString then gives an empty string that
        // long.Parse rejects; Awake writes the key first.
        get { return new DateTime(long.Parse(PlayerPrefs.GetString("ThemeBuyTime"))); }
    }

    void Awake()
    {
        // The stamp is written only when the key is absent, so it survives later starts.
        if (!PlayerPrefs.HasKey("ThemeBuyTime"))
        {
            PlayerPrefs.SetString("ThemeBuyTime", DateTime.Now.AddHours(24).Ticks.ToString());
        }
        // The SteamPunk trial lasts three days from TryTime.
        if (PlayerPrefs.HasKey("TryTime") && PlayerPrefs.GetInt("ChapterPay1") == 1
            && DateTime.Now - new DateTime(long.Parse(PlayerPrefs.GetString("TryTime"))) > TimeSpan.FromDays(3))
        {
            PlayerPrefs.SetInt("ChapterPay1", 0);
            // Going through ThemeID also raises CheckTheme.
            ThemeID = PlayerPrefs.GetInt("beforeChapter", 1);
            SceneManager.instance.OpenScene(SceneManager.SceneName.TryOutOfDate);
        }
    }
}

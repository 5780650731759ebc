using System.Linq;
using UnityEngine;

public class ChapterScene : MonoBehaviour
{
    public static ChapterScene instance;

    // The number of levels of each chapter.
    public int[] LvCount;

    // The highest chapter reached; reaching 7, 17 or 25 unlocks a theme.
    public static int CurrentChapter
    {
        get { return PlayerPrefs.GetInt("CurrentChapter", 1); }
        set
        {
            PlayerPrefs.SetInt("CurrentChapter", value);
            if (value == 7 || value == 17 || value == 25)
            {
                SceneManager.instance.OpenScene(SceneManager.SceneName.ThemeTip);
            }
        }
    }

    void Awake()
    {
        instance = this;
        LvCount = GameScene.Levels.Select(c => c.Length).ToArray();
    }
}

/*
 * Drives the game through host commands and checks the printed view, the saved PlayerPrefs, the
 * logged analytics and ad lines, and the last post.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : HostTest
{
    [Fact]
    public void GoldDisplayFollowsGold()
    {
        GameManager.Gold += 50;
        // Gold starts at 0 after the wipe, so adding 50 should show 50 on Home.
        Assert.Contains("[Home] 50", Host.Show());
    }

    [Fact]
    public void HostReportsBadCommandsAndGoesOn()
    {
        // Nothing is no script's type name, so the host answers unknown without throwing.
        Assert.Equal("unknown command: Nothing Here\n", Host.Run("Nothing Here"));
        // Nowhere is not a SceneName, so Enum.Parse throws and the host answers error; the next
        // command must still work.
        Assert.StartsWith("error:", Host.Run("SceneManager OpenScene Nowhere"));
        Run("SceneManager OpenScene Success");
    }

    [Fact]
    public void LevelCompleteSavesProgressAndContinues()
    {
        Run("SceneManager OpenScene Success");
        Assert.Contains("FinishLevel 1_1", Log.ToString());
        Assert.Equal(2, PlayerPrefs.GetInt("Chapter1"));
        Run("SuccessScene Continue");
        Assert.False(Open("Success"));
        Assert.Equal("DOG", GameScene.CurrentGameData.Letters);
        Assert.DoesNotContain("interstitial", Log.ToString());
    }

    [Fact]
    public void LastLevelOfAChapterGivesTheChestOnce()
    {
        GameObject chest = Host.Script<SuccessScene>().ChapterGift;
        // Closing GoldReward right after the win leaves Success shown with its chest.
        Run("GameScene Build 1_3", "SceneManager OpenScene Success", "SceneManager CloseScene GoldReward");
        Assert.True(chest.activeSelf);
        Assert.Equal(2, ChapterScene.CurrentChapter);
        Run("SuccessScene Continue");
        Assert.True(Open("GoldReward"));
        Run("SuccessScene Continue", "SceneManager OpenScene Success");
        Assert.Equal("RAIN", GameScene.CurrentGameData.Letters);
        Assert.Contains("interstitial", Log.ToString());
        // Winning 1_3 a second time must not show the chest again.
        Run("GameScene Build 1_3", "SceneManager CloseScene Success", "SceneManager OpenScene Success");
        Assert.False(chest.activeSelf);
    }

    [Fact]
    public void DailyChallengePaysFivePuzzlesThenReturnsToDaily()
    {
        Run("DailyScene BuildDailyGame");
        for (int i = 1; i <= 5; i++)
        {
            Run("SceneManager OpenScene Success");
            Assert.Equal(i, Host.Script<DailyData>().Marks.Count(m => m.activeSelf));
            Run("SuccessScene Continue");
        }
        // Five daily wins are expected to take gold from 0 to 230, while the saved level stays
        // 1_1.
        Assert.Equal(230, GameManager.Gold);
        Assert.Equal("1_1", GameScene.CurrentLevel);
        // Game prints nothing after its name because Show skips empty texts.
        Assert.Equal("[Home] 230\n[Game] \n[Daily] \n", Host.Show());
        Run("DailyScene BuildDailyGame");
        Assert.True(Open("Daily"));
    }

    [Fact]
    public void RatingPostsToTheFeedbackAddress()
    {
        Run("SceneManager OpenScene Success", "SuccessScene Dianzan true");
        Assert.Equal("POST http://feedback.example/api/word/levelOpinion HTTP/1.1\nlevelId=1_1&detail=ACT&goodFlag=0&info=", LastPost);
        Assert.False(Open("Success"));
        Run("SceneManager OpenScene Success", "SuccessScene Dianzan false");
        Assert.True(Open("RateUs"));
        // Set directly, since a typed command cannot carry a newline; the expected body lacks it.
        Host.Script<SuccessScene>().info = "too\nhard";
        Run("SuccessScene Send");
        Assert.EndsWith("levelId=1_2&detail=DOG&goodFlag=1&info=toohard", LastPost);
    }

    [Fact]
    public void ReachingChapterSevenOpensThemeTipOnce()
    {
        Run("GameScene Build 6_3", "SceneManager OpenScene Success");
        // The name is the resource path because Resources names loaded sprites after the path
        // asked for.
        Assert.Equal("Theme2/Icon", Host.Script<ThemeTipScene>().ThemeIcon.sprite.name);
        // A second win at 6_3 must not open ThemeTip again.
        Run("ThemeTipScene Close", "GameScene Build 6_3", "SceneManager CloseScene Success", "SceneManager OpenScene Success");
        Assert.False(Open("ThemeTip"));
    }
}

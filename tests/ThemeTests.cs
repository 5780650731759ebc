using System;
using UnityEngine;
using Xunit;

public class ThemeTests : HostTest
{
    [Fact]
    public void ThemesUnlockByChapterAndPayment()
    {
        ThemeScene theme = Host.Script<ThemeScene>();
        ChapterScene.CurrentChapter = 7;
        Run("SceneManager OpenScene Theme", "ThemeScene ChooseTheme 3");
        Assert.Equal(1, GameManager.ThemeID);
        Assert.Equal(theme.Tran_Theme[0].position, theme.Choose.position);
        Run("ThemeScene ChooseTheme 2");
        Assert.Equal(2, GameManager.ThemeID);
        Assert.False(Open("Theme"));
        Run("SceneManager OpenScene Theme");
        Assert.Equal(theme.Tran_Theme[1].position, theme.Choose.position);
        Run("ThemeScene ChoosePayTheme");
        Assert.True(Open("ThemeBuyTip"));
        PlayerPrefs.SetInt("ChapterPay1", 1);
        Run("ThemeScene ChoosePayTheme");
        Assert.Equal(5, GameManager.ThemeID);
        Assert.Equal(theme.Tran_Theme[4].position, theme.Choose.position);
    }

    [Fact]
    public void SaleCountdownTicksUntilClosed()
    {
        ThemeBuyTipScene tip = Host.Script<ThemeBuyTipScene>();
        Run("HomeScene OpenThemeBuyTip");
        Assert.Equal("Watch <color=green>5</color> Video to try it free in 3 days", tip.videoTip.text);
        PlayerPrefs.SetString("ThemeBuyTime", DateTime.Now.AddHours(2).AddSeconds(30).Ticks.ToString());
        Run("wait 1");
        Assert.StartsWith("02:00:", tip.timeText.text);
        Run("ThemeBuyTipScene Close");
        PlayerPrefs.SetString("ThemeBuyTime", DateTime.Now.AddHours(5).Ticks.ToString());
        Run("wait 1");
        Assert.StartsWith("02:00:", tip.timeText.text);
        Assert.False(Open("ThemeBuyTip"));
    }

    [Fact]
    public void BuyingFromEitherOfferGivesSteamPunk()
    {
        PlayerPrefs.SetString("TryTime", "1");
        Run("HomeScene OpenThemeBuyTip", "ThemeBuyTipScene Watch");
        Assert.False(Open("ThemeWatchTip"));
        Run("ThemeBuyTipScene Go");
        Assert.True(GameManager.Bo_NoAdv);
        Assert.False(PlayerPrefs.HasKey("TryTime"));
        Assert.False(Host.Script<HomeScene>().themeBuyTip.activeSelf);

        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("ThemeBuyTime", DateTime.Now.AddSeconds(-1).Ticks.ToString());
        Run("HomeScene OpenThemeBuyTip");
        Assert.True(Open("ThemeBuyTipNoSale"));
        Assert.False(Open("ThemeBuyTip"));
        Run("ThemeBuyTipNoSaleScene Go");
        Assert.Equal(1, PlayerPrefs.GetInt("ChapterPay1"));
        Assert.Equal(5, GameManager.ThemeID);
        Assert.False(GameManager.Bo_NoAdv);
        Assert.False(Open("ThemeBuyTipNoSale"));
    }

    [Fact]
    public void FiveWatchesGiveTheTrial()
    {
        GameManager.ThemeID = 3;
        Run("HomeScene OpenThemeBuyTip");
        for (int i = 1; i < 5; i++)
        {
            Run("ThemeBuyTipScene Watch", "ThemeWatchTipScene Watch");
            Assert.True(Open("ThemeBuyTip"));
            Assert.False(Open("ThemeWatchTip"));
        }
        Assert.Equal(0, PlayerPrefs.GetInt("ChapterPay1"));
        Run("ThemeBuyTipScene Watch", "ThemeWatchTipScene Watch");
        Assert.Equal(1, PlayerPrefs.GetInt("ChapterPay1"));
        Assert.Equal(3, PlayerPrefs.GetInt("beforeChapter"));
        Assert.Equal(5, GameManager.ThemeID);
        Assert.Contains("[Game] SteamPunk Theme Get!", Host.Show());
        Assert.Contains("[Home] SteamPunk Theme Get! | 0", Host.Show());
    }

    [Fact]
    public void TrialEndsAtStartAfterThreeDays()
    {
        PlayerPrefs.SetInt("ChapterPay1", 1);
        PlayerPrefs.SetInt("beforeChapter", 2);
        PlayerPrefs.SetInt("ThemeID", 5);
        PlayerPrefs.SetString("TryTime", DateTime.Now.AddDays(-2).Ticks.ToString());
        Host.Layout();
        Assert.False(Open("TryOutOfDate"));
        Assert.Equal(5, GameManager.ThemeID);

        PlayerPrefs.SetString("TryTime", DateTime.Now.AddDays(-3).AddMinutes(-1).Ticks.ToString());
        Host.Layout();
        Assert.True(Open("TryOutOfDate"));
        Assert.Equal(0, PlayerPrefs.GetInt("ChapterPay1"));
        Assert.Equal(2, GameManager.ThemeID);
        Assert.True(PlayerPrefs.HasKey("TryTime"));
        Run("TryOutOfDateScene Go");
        Assert.False(Open("TryOutOfDate"));
        Assert.True(Open("ThemeBuyTip"));
    }

    [Fact]
    public void ThemeTipShowsTheNewThemeAndGoesToThemes()
    {
        PlayerPrefs.SetInt("CurrentChapter", 25);
        Run("SceneManager OpenScene ThemeTip");
        Assert.Equal("Theme4/Icon", Host.Script<ThemeTipScene>().ThemeIcon.sprite.name);
        Run("ThemeTipScene Go");
        Assert.False(Open("ThemeTip"));
        Assert.True(Open("Theme"));
    }
}

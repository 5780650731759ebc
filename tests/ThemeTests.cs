/*
 * Tests theme choice, the paid SteamPunk offers, the five-video trial and its expiry, all driven
 * through the scripted host. Each test sets PlayerPrefs or static GameManager and ChapterScene
 * state, then issues scene commands with Run. It checks the result through Open, saved prefs,
 * script fields and the Host.Show scene log.
 */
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
        // At chapter 7, ThemeID stays 2 after both choices, so choosing theme 3 does not take
        // effect.
        Run("SceneManager OpenScene Theme", "ThemeScene ChooseTheme 2", "ThemeScene ChooseTheme 3");
        Assert.Equal(2, GameManager.ThemeID);
        Assert.False(Open("Theme"));
        Run("SceneManager OpenScene Theme");
        // On reopening, the Choose marker sits on Tran_Theme[1], which matches the chosen ID 2.
        Assert.Equal(theme.Tran_Theme[1].position, theme.Choose.position);
        // Without the ChapterPay1 flag, the pay theme opens the buy tip; once the flag is set, it
        // selects theme 5.
        Run("ThemeScene ChoosePayTheme");
        Assert.True(Open("ThemeBuyTip"));
        PlayerPrefs.SetInt("ChapterPay1", 1);
        Run("ThemeScene ChoosePayTheme");
        Assert.Equal(5, GameManager.ThemeID);
    }

    [Fact]
    public void SaleCountdownTicksUntilClosed()
    {
        ThemeBuyTipScene tip = Host.Script<ThemeBuyTipScene>();
        Run("HomeScene OpenThemeBuyTip");
        Assert.Equal("Watch <color=green>5</color> Video to try it free in 3 days", tip.videoTip.text);
        // The sale end is stored as DateTime ticks, here 2h 30s ahead.
        PlayerPrefs.SetString("ThemeBuyTime", DateTime.Now.AddHours(2).AddSeconds(30).Ticks.ToString());
        Run("wait 1", "ThemeBuyTipScene Close");
        PlayerPrefs.SetString("ThemeBuyTime", DateTime.Now.AddHours(5).Ticks.ToString());
        Run("wait 1");
        // The text still reads 02:00 even though the key now says 5h, so the countdown keeps the
        // value read earlier.
        Assert.StartsWith("02:00:", tip.timeText.text);
        Assert.False(Open("ThemeBuyTip"));
    }

    [Fact]
    public void BuyingFromEitherOfferGivesSteamPunk()
    {
        PlayerPrefs.SetString("TryTime", "1");
        // With TryTime already set, Watch does not open ThemeWatchTip.
        Run("HomeScene OpenThemeBuyTip", "ThemeBuyTipScene Watch");
        Assert.False(Open("ThemeWatchTip"));
        Run("ThemeBuyTipScene Go");
        Assert.True(GameManager.Bo_NoAdv);
        Assert.False(PlayerPrefs.HasKey("TryTime"));
        Assert.False(Host.Script<HomeScene>().themeBuyTip.activeSelf);

        PlayerPrefs.DeleteAll();
        // A sale end equal to now counts as expired, so the no-sale variant opens.
        PlayerPrefs.SetString("ThemeBuyTime", DateTime.Now.Ticks.ToString());
        Run("HomeScene OpenThemeBuyTip");
        Assert.True(Open("ThemeBuyTipNoSale"));
        Run("ThemeBuyTipNoSaleScene Go");
        Assert.Equal(1, PlayerPrefs.GetInt("ChapterPay1"));
        Assert.Equal(5, GameManager.ThemeID);
        Assert.False(GameManager.Bo_NoAdv);
    }

    [Fact]
    public void FiveWatchesGiveTheTrial()
    {
        GameManager.ThemeID = 3;
        for (int i = 1; i <= 5; i++)
        {
            Assert.Equal(0, PlayerPrefs.GetInt("ChapterPay1"));
            Run("HomeScene OpenThemeBuyTip", "ThemeBuyTipScene Watch", "ThemeWatchTipScene Watch");
            // The buy tip stays open after rounds 1 to 4 and closes only after the fifth watch.
            Assert.Equal(i < 5, Open("ThemeBuyTip"));
        }
        // The theme in use before the trial, here 3, is kept in beforeChapter.
        Assert.Equal(3, PlayerPrefs.GetInt("beforeChapter"));
        Assert.Equal(5, GameManager.ThemeID);
        Assert.Equal("[Home] SteamPunk Theme Get! | 0\n[Game] SteamPunk Theme Get!\n", Host.Show());
    }

    [Fact]
    public void TrialEndsAtStartAfterThreeDays()
    {
        PlayerPrefs.SetInt("ChapterPay1", 1);
        PlayerPrefs.SetInt("beforeChapter", 2);
        PlayerPrefs.SetInt("ThemeID", 5);
        PlayerPrefs.SetString("TryTime", DateTime.Now.AddDays(-2.9).Ticks.ToString());
        Host.Layout();
        // At 2.9 days the trial is still valid; at 3.1 days Layout ends it and restores theme 2.
        Assert.False(Open("TryOutOfDate"));
        PlayerPrefs.SetString("TryTime", DateTime.Now.AddDays(-3.1).Ticks.ToString());
        Host.Layout();
        Assert.True(Open("TryOutOfDate"));
        Assert.Equal(0, PlayerPrefs.GetInt("ChapterPay1"));
        Assert.Equal(2, GameManager.ThemeID);
        Run("TryOutOfDateScene Go");
        Assert.Matches(@"^\[Home\] 0\n\[Game\] \n\[ThemeBuyTip\] \d\d:\d\d:\d\d\n$", Host.Show());
    }

    [Fact]
    public void ThemeTipShowsTheNewThemeAndGoesToThemes()
    {
        PlayerPrefs.SetInt("CurrentChapter", 25);
        Run("SceneManager OpenScene ThemeTip");
        // Chapter 25 shows the Theme4 icon.
        Assert.Equal("Theme4/Icon", Host.Script<ThemeTipScene>().ThemeIcon.sprite.name);
        Run("ThemeTipScene Go");
        Assert.Equal("[Home] 0\n[Game] \n[Theme] \n", Host.Show());
    }
}

/*
 * Counts rewarded video views toward a free trial of the paid theme. Each Watch call adds one to
 * the saved watchCount. At five it saves the trial start and the previous theme, unlocks theme 5
 * and applies it. Below five it reopens the purchase prompt, whose counter then shows the new
 * total.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ThemeWatchTipScene : SceneCtrl {
    public static ThemeWatchTipScene instance = null;
    public Text chanceTip;
    public Transform Tran_Board;
    public GameObject Btn_Watch;
    public static bool isReorder = false;

    public override void OpenScene() {
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill(false);
        CG.alpha = 0f;
        gameObject.SetActive(true);
        CG.DOFade(1f, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public override void CloseScene() {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0f, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(
            () => {
                gameObject.SetActive(false);
            }
            );
    }

    /// <summary>
    /// Awake and Start only claim the static instance when it is still empty, so the first copy to
    /// run keeps it.
    /// </summary>
    void Start() {
        if (instance == null) {
            instance = this;
        }
    }

    void Awake() {
        if (instance == null) {
            instance = this;
        }
    }

    void OnEnable() {
        Btn_Watch.SetActive(true);
    }

    public void Watch() {
        AudioManager.PlaySound(0, false);
        int count = PlayerPrefs.GetInt("watchCount", 0);
        count++;
        PlayerPrefs.SetInt("watchCount", count);
        // For example, the fifth call raises count from 4 to 5 and starts the trial. TryTime
        // stores the current local time in ticks.
        if (count >= 5) {
            PlayerPrefs.SetString("TryTime", System.DateTime.Now.Ticks.ToString());
            // Keeps the theme in use before the trial.
            PlayerPrefs.SetInt("beforeChapter", GameManager.ThemeID);
            PlayerPrefs.SetInt("ChapterPay1", 1);
            GameManager.ThemeID = 5;
            Close();
            GameScene.instance.ShowTip("SteamPunk Theme Get!");
            HomeScene.instance.ShowTip("SteamPunk Theme Get!");
        } else {
            Close();
            SceneManager.instance.OpenScene(SceneManager.SceneName.ThemeBuyTip);
        }
    }

    public void Close() {
        // Close does nothing while Btn_Watch is hidden. OnEnable shows the button again.
        if (!Btn_Watch.activeSelf) {
            return;
        }
        AudioManager.PlaySound(1, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeWatchTip);
    }
}

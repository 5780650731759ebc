/*
 * Shows the theme purchase prompt without a countdown. Opening it refreshes the button layout and
 * the remaining-video count, then fades and scales the board in. Go unlocks the paid theme,
 * applies theme 5 and closes the surrounding panels. Watch hands over to the watch-video prompt
 * unless a trial is already saved.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ThemeBuyTipNoSaleScene : SceneCtrl
{
    public Transform Tran_Board;
    public Text videoTip;
    public RectTransform btnbuy, btnwatch;

    public override void OpenScene()
    {
        RefreshText();
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill(false);
        CG.alpha = 0f;
        gameObject.SetActive(true);
        // SetUpdate(true) lets these tweens run even when the time scale is zero.
        CG.DOFade(1f, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        // Repeats the text that RefreshText already set. For example, with 2 videos watched it
        // shows 3 remaining.
        int count = PlayerPrefs.GetInt("watchCount",0);
        videoTip.text = "Watch <color=green>"+ (5-count) +"</color> Video to try it free in 3 days";
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        // The object is turned off only when the fade completes, so the closing animation stays
        // visible.
        CG.DOFade(0f, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(
            () =>
            {
                gameObject.SetActive(false);
            }
            );
    }

    void OnEnable()
    {
    }

    public void Close()
    {
        AudioManager.PlaySound(1, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeBuyTipNoSale);
    }

    public void Go()
    {
        AudioManager.PlaySound(5, false);
        PlayerPrefs.SetInt("ChapterPay1", 1);
        GameManager.ThemeID = 5;
        SceneManager.instance.CloseScene(SceneManager.SceneName.Theme);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Menu);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeBuyTipNoSale);
        HomeScene.instance.themeBuyTip.SetActive(false);
        // Buying removes the trial timestamp.
        PlayerPrefs.DeleteKey("TryTime");
    }
    public void Watch()
    {
        // A saved TryTime means a trial is already running, so no more videos are offered.
        if (PlayerPrefs.HasKey("TryTime")) return;
        Close();
        SceneManager.instance.OpenScene(SceneManager.SceneName.ThemeWatchTip);
    }

    void RefreshText()
    {
        // With a trial running, the buy button is centred and the watch button hidden. Otherwise
        // the two buttons sit side by side at x -1.5 and 1.5.
        if (PlayerPrefs.HasKey("TryTime"))
        {
            btnbuy.anchoredPosition = new Vector3(0f, -3.34f);
            btnwatch.gameObject.SetActive(false);
        }
        else
        {
            btnbuy.anchoredPosition = new Vector3(-1.5f, -3.34f);
            btnwatch.anchoredPosition = new Vector3(1.5f, -3.34f);
            btnwatch.gameObject.SetActive(true);
        }
        videoTip.transform.parent.gameObject.SetActive(!PlayerPrefs.HasKey("TryTime"));
        int count = PlayerPrefs.GetInt("watchCount",0);
        videoTip.text = "Watch <color=green>"+ (5-count) +"</color> Video to try it free in 3 days";
    }
}

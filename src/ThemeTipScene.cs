/*
 * Popup that shows the icon for the current chapter's theme. Go replaces it with the theme picker.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ThemeTipScene : SceneCtrl
{
    public Transform Tran_Board;
    public Image ThemeIcon;

    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill(false);
        CG.alpha = 0f;
        gameObject.SetActive(true);
        CG.DOFade(1f, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        // Both tweens use unscaled time, so they play even when the time scale is zero.
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0f, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(
            () =>
            {
                gameObject.SetActive(false);
            }
            );
    }

    void OnEnable()
    {
        // Chapters 7, 17 and 25 are the first chapters above the ThemeScene thresholds 6, 16 and
        // 24. Any other chapter keeps the last sprite assigned.
        if (ChapterScene.CurrentChapter == 7){
            ThemeIcon.sprite = SpriteManager.Load("Theme2/Icon.png");
        }
        else if(ChapterScene.CurrentChapter == 17){
            ThemeIcon.sprite = SpriteManager.Load("Theme3/Icon.png");
        }
        else if(ChapterScene.CurrentChapter == 25)
        {
            ThemeIcon.sprite = SpriteManager.Load("Theme4/Icon.png");
        }
    }

    public void Close(){
        AudioManager.PlaySound(1, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeTip);
    }

    public void Go()
    {
        AudioManager.PlaySound(5, false);
        // Closes this popup before opening the picker.
        SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeTip);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Theme);
    }
}

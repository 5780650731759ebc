/*
 * Simple popup whose Go button opens the theme purchase prompt and closes itself. Both open and
 * close animate with unscaled time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TryOutOfDateScene : SceneCtrl
{
    public Transform Tran_Board;

    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill(false);
        CG.alpha = 0f;
        gameObject.SetActive(true);
        CG.DOFade(1f, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0f, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(
            () =>
            {
                // Turned off only when the fade completes.
                gameObject.SetActive(false);
            }
            );
    }

    void OnEnable()
    {
    }

    public void Close(){
        AudioManager.PlaySound (1, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.TryOutOfDate);
    }

    /// <summary>
    /// The purchase prompt opens first, then Close plays the sound and hides this panel.
    /// </summary>
    public void Go()
    {
        SceneManager.instance.OpenScene(SceneManager.SceneName.ThemeBuyTip);
        Close();
    }
}

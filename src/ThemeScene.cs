/*
 * Theme picker. When enabled, it greys every theme image, then restores full colour for those
 * unlocked by chapter progress, and at the end of the frame moves the Choose marker onto the
 * current theme. CheckTheme events move the marker again while the picker is enabled. Theme IDs
 * start at 1, and Tran_Theme[ID - 1] is the slot for each theme.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThemeScene : SceneCtrl
{
    public Transform Choose;
    public Transform[] Tran_Theme;
    public Image[] Array_ThemeImg;
    public GameObject[] Array_UnlockTip;

    private void OnEnable()
    {
        // Check runs at the end of the frame, after the rest of this method has set up the images
        // and tips.
        StartCoroutine(waitCheck());
        GameManager.CheckTheme += Check;
        foreach(var img in Array_ThemeImg){
            img.color = new Color32(90,90,90,255);
        }
        foreach (var item in Array_UnlockTip)
        {
            item.SetActive(true);
        }
        // Chapter thresholds 6, 16 and 24 unlock slots 0 to 2. For example, CurrentChapter 17
        // unlocks slots 0 and 1.
        if (ChapterScene.CurrentChapter > 6)
        {
            Array_ThemeImg[0].color = Color.white;
            Array_UnlockTip[0].SetActive(false);
        }
        if (ChapterScene.CurrentChapter > 16)
        {
            Array_ThemeImg[1].color = Color.white;
            Array_UnlockTip[1].SetActive(false);
        }
        if (ChapterScene.CurrentChapter > 24)
        {
            Array_ThemeImg[2].color = Color.white;
            Array_UnlockTip[2].SetActive(false);
        }
        // The slot 3 image is always in full colour; only its lock tip depends on the paid flag.
        Array_ThemeImg[3].color = Color.white;
        if(PlayerPrefs.GetInt("ChapterPay1") > 0)
        {
            Array_UnlockTip[3].SetActive(false);
        }
    }

    IEnumerator waitCheck()
    {
        yield return new WaitForEndOfFrame();
        Check();
    }

    private void OnDisable()
    {
        GameManager.CheckTheme -= Check;
    }

    void Check()
    {
        Choose.position = Tran_Theme[GameManager.ThemeID - 1].position;
    }

    public void Close()
    {
        AudioManager.PlaySound(1, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Theme);
    }

    public void ChooseTheme(int _id)
    {
        // Theme 1 is always allowed. Theme _id 2 or higher uses tip _id - 2, so theme 3 checks
        // Array_UnlockTip[1], and a visible tip blocks the choice.
        if(_id > 1 && Array_UnlockTip[_id - 2].activeSelf) return;
        AudioManager.PlaySound(0, false);
        GameManager.ThemeID = _id;
        SceneManager.instance.CloseScene(SceneManager.SceneName.Theme);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Menu);
    }

    public void ChoosePayTheme()
    {
        // An unpaid theme opens the purchase prompt, while a paid one applies theme 5 directly.
        if (PlayerPrefs.GetInt("ChapterPay1") == 0)
        {
            SceneManager.instance.OpenScene(SceneManager.SceneName.ThemeBuyTip);
        }
        else
        {
            GameManager.ThemeID = 5;
            SceneManager.instance.CloseScene(SceneManager.SceneName.Theme);
            SceneManager.instance.CloseScene(SceneManager.SceneName.Menu);
        }
    }
}

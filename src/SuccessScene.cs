/*
 * Runs the level-complete panel. When enabled, it records the finished level, then either pays the
 * daily-challenge reward or saves chapter progress and sets GameScene.CurrentLevel to the next
 * level. Continue then moves the player on by opening the chapter gift, building the next level or
 * returning to the Daily scene. Dianzan and PostLevelOpinion post a rating form about the finished
 * level. OnDisable resets the tip text, the gift objects and both flags so each showing starts
 * fresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SuccessScene : SceneCtrl
{
    public static SuccessScene instance;

    public GameObject rateUS;
    public Transform Title;
    public Transform Tran_Tip;

    public Transform Tran_Title;

    public GameObject ChapterGift;
    public GameObject GiftObj;
    public GameObject GoldTipObj;

    public Animation Anim_Gift;

    public DailyData DD;

    public Image Img_Title;
    public Sprite Sp_Chapter;
    public Sprite Sp_Daily;

    private int RewardGold = 0;
    public Text Text_Reward;
    public Text Text_ChapterReward;
    public Text Text_Tip;
    public Text Text_GoldTip;

    /// <summary>
    /// CheckChapter sets this flag when a chapter is unlocked for the first time, so the next
    /// Continue opens the gift instead of moving on.
    /// </summary>
    bool Bo_OpenGift = false;

    /// <summary>
    /// Stops repeated taps from building the next level or closing the panel more than once.
    /// </summary>
    bool ContinueClicked = false;

    private string lastLevelID;
    private string lastLevelChar;

    bool isGood = false;

    public string info;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // Must be captured here because CheckChapter later overwrites GameScene.CurrentLevel with
        // the next level.
        lastLevelID = GameScene.CurrentLevel;

        // 通关关卡调用SDK analyse
        TJSDKBase.Instance.AnalyzeFinishLevel(GameScene.CurrentLevel);

        lastLevelChar = string.Empty;
        // Joins the level's letters into one string, which is posted as the form's detail field.
        for (int i = 0; i < GameScene.CurrentGameData.Letters.Length; i++)
        {
            lastLevelChar += GameScene.CurrentGameData.Letters[i];
        }
        info = string.Empty;
        rateUS.GetComponent<CanvasGroup>().interactable = true;
        Img_Title.overrideSprite = null;
        if (DailyScene.Bo_DailyChallenge)
        {
            DateSetting.SetLocalPositionY(Title, 1.3f);
            // The counter is raised before DailyReward runs, so finishing the first daily level
            // pays the case 1 amount of 20.
            DailyScene.DailyLv++;
            DailyReward();
            DD.gameObject.SetActive(true);
            DD.transform.DOScale(ScreenHelper.size, 0.5f).ChangeStartValue(Vector3.zero).SetEase(Ease.OutBack).SetDelay(0.1f);
            DD.Check();

            // Once the counter passes 4, the title uses the daily sprite and Continue goes back to
            // the Daily scene.
            if (DailyScene.DailyLv > 4)
            {
                Img_Title.overrideSprite = Sp_Daily;
            }
        }
        else
        {
            DateSetting.SetLocalPositionY(Title, 0f);
            DD.gameObject.SetActive(false);
            rateUS.SetActive(true);
            rateUS.GetComponent<CanvasGroup>().alpha = 0f;
            rateUS.GetComponent<CanvasGroup>().DOFade(1f, 0.4f).SetDelay(1f);
            CheckChapter();
        }

        AudioManager.PlaySound(10, false);

        Img_Title.SetNativeSize();
        Tran_Tip.DOScale(ScreenHelper.size, 0.5f).ChangeStartValue(Vector3.zero).SetEase(Ease.OutBack).SetDelay(0.1f);
    }

    void OnDisable()
    {
        Text_Tip.text = "点击空白处继续";
        Bo_OpenGift = false;
        GiftObj.SetActive(true);
        ChapterGift.SetActive(false);
        GoldTipObj.SetActive(false);
        GoldTipObj.GetComponent<CanvasGroup>().alpha = 1f;
        ContinueClicked = false;
    }

    void CheckChapter()
    {
        // CurrentLevel is expected in the form "chapter_level", for example "2_5". int.Parse
        // throws if either part is missing or not a number.
        string[] _level = GameScene.CurrentLevel.Split('_');
        int _chapter = int.Parse(_level[0]);
        int _lv = int.Parse(_level[1]);
        if (PlayerPrefs.GetInt("Chapter2", 0) >= 1)
        {
            TJAds.ShowNormal(new TJAds.Param()
            {
            });
        }
        // Finishing level 1_3 opens the gold reward panel, but only if the DailyReward key has
        // never been saved.
        if (_chapter == 1 && _lv == 3)
        {
            if (!PlayerPrefs.HasKey("DailyReward"))
            {
                Text_Tip.text = string.Empty;
                SceneManager.instance.OpenScene(SceneManager.SceneName.GoldReward);
            }
        }
        // The saved value is the next playable level and is only ever raised. For example,
        // finishing 2_5 stores at least 6 under Chapter2.
        _lv++;
        if (PlayerPrefs.GetInt("Chapter" + _chapter, 0) < _lv)
        {
            PlayerPrefs.SetInt("Chapter" + _chapter, _lv);
        }
        // Example: if chapter 2 has 10 levels, finishing 2_10 gives _lv 11, which is more than
        // LvCount[1], so the target becomes 3_1.
        if (_lv > ChapterScene.instance.LvCount[_chapter - 1])
        {
            Img_Title.overrideSprite = Sp_Chapter;
            DateSetting.SetLocalPositionY(Title, 1.3f);
            _chapter++;
            _lv = 1;
            // A stored value below 1 means the next chapter was never unlocked, so the gift is
            // offered only on the first unlock.
            if (PlayerPrefs.GetInt("Chapter" + _chapter, 0) < _lv)
            {
                PlayerPrefs.SetInt("Chapter" + _chapter, _lv);

                Bo_OpenGift = true;
                Text_Tip.text = "点击宝箱领取奖励";
                ChapterGift.SetActive(true);
                rateUS.SetActive(false);
                ChapterGift.transform.DOScale(ScreenHelper.size, 0.5f).ChangeStartValue(Vector3.zero).SetEase(Ease.OutBack).SetDelay(0.1f);
                Anim_Gift.Play("GiftAnim1");
            }


            // Past the last chapter this returns early, which leaves CurrentLevel on the level
            // just finished.
            if (_chapter > ChapterScene.instance.LvCount.Length)
            {
                return;
            }
            if (ChapterScene.CurrentChapter < _chapter)
            {
                ChapterScene.CurrentChapter = _chapter;
            }
        }
        GameScene.CurrentLevel = string.Format("{0}_{1}", _chapter, _lv);
    }

    /// <summary>
    /// The reward rises with the daily level: 20, 30, 40, 60 and 80 for levels 1 to 5. Any other
    /// value keeps whatever RewardGold last held, because the field is never reset.
    /// </summary>
    void DailyReward()
    {
        switch (DailyScene.DailyLv)
        {
            case 1:
                RewardGold = 20;
                break;
            case 2:
                RewardGold = 30;
                break;
            case 3:
                RewardGold = 40;
                break;
            case 4:
                RewardGold = 60;
                break;
            case 5:
                RewardGold = 80;
                break;
        }
        GameManager.Gold += RewardGold;
        Text_Reward.text = "+ " + RewardGold;
    }

    public void AddGold(int _num)
    {
    }

    public void Continue()
    {
        // Taps are ignored while GiftAnim2 plays, so the gift cannot be opened twice.
        if (Anim_Gift.IsPlaying("GiftAnim2")) return;
        if (!DailyScene.Bo_DailyChallenge)
        {
            if (Bo_OpenGift)
            {
                StartCoroutine(OpenGift());
            }
            else if (!ContinueClicked)
            {
                ContinueClicked = true;
                GameScene.instance.Build(GameScene.CurrentLevel);

                SceneManager.instance.CloseScene(SceneManager.SceneName.Success);
            }

            // After the gift has been opened, clearing the flag sends the next tap down the normal
            // continue path.
            Bo_OpenGift = false;
            Text_Tip.text = string.Empty;
        }
        else
        {
            if (DailyScene.DailyLv > 4)
            {
                SceneManager.instance.ChangeTo(SceneManager.SceneName.Daily, null);
            }
            else if (!ContinueClicked)
            {
                ContinueClicked = true;
                DailyScene.instance.BuildDailyGame();
                SceneManager.instance.CloseScene(SceneManager.SceneName.Success);
            }
        }
    }

    /// <summary>
    /// Plays the opening animation and waits half a second before showing the gold reward panel.
    /// </summary>
    IEnumerator OpenGift()
    {
        Anim_Gift.Play("GiftAnim2");
        yield return new WaitForSeconds(0.5f);
        SceneManager.instance.OpenScene(SceneManager.SceneName.GoldReward);
    }

    /// <summary>
    /// Fades out the rating prompt and stops input to it. A positive rating posts the form at once,
    /// while a negative one opens the RateUs panel.
    /// </summary>
    public void Dianzan(bool good)
    {
        isGood = good;
        rateUS.GetComponent<CanvasGroup>().interactable = false;
        rateUS.GetComponent<CanvasGroup>().DOFade(0f, 0.4f);
        if (isGood)
        {
            Send();
        }
        else
        {
            SceneManager.instance.OpenScene(SceneManager.SceneName.RateUs);
        }
    }

    public void Send()
    {
        StartCoroutine(PostLevelOpinion());
    }

    IEnumerator PostLevelOpinion()
    {
        WWWForm form = new WWWForm();

        string result = string.Empty;
        // Removes control characters such as newlines from the free-text info before it is sent.
        for (int i = 0; i < info.Length; i++)
        {
            if (!char.IsControl(info[i]))
            {
                result += info[i];
            }
        }

        form.AddField("levelId", lastLevelID);
        form.AddField("detail", lastLevelChar);
        // The encoding is reversed: a good rating sends "0" and a bad one sends "1".
        form.AddField("goodFlag", isGood ? "0" : "1");
        form.AddField("info", result);

        var www = new WWW("http://feedback.example/api/word/levelOpinion", form.data);
        yield return www;
        Debug.Log(www.data);
        www.Dispose();
        // Continue runs once the request finishes, whatever the response, so the success flow goes
        // on after posting.
        Continue();
    }
}

/*
 * Registers itself as instance, shows a tip text, and opens the sale offer before ThemeBuyTime or
 * the no-sale offer from then on.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeScene : MonoBehaviour
{
    public static HomeScene instance;

    // The home screen's SteamPunk offer.
    public GameObject themeBuyTip;
    public Text Text_Tip;

    void Awake()
    {
        instance = this;
    }

    public void ShowTip(string _text)
    {
        Text_Tip.text = _text;
        Text_Tip.gameObject.SetActive(true);
    }

    public void OpenThemeBuyTip()
    {
        SceneManager.instance.OpenScene(System.DateTime.Now < GameManager.ThemeBuyTime ? SceneManager.SceneName.ThemeBuyTip : SceneManager.SceneName.ThemeBuyTipNoSale);
    }
}

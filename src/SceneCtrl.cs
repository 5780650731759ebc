/*
 * Base for each dialog screen: opening and closing only show or hide its object, and both are
 * virtual so subclasses can add to them.
 */
using UnityEngine;

public class SceneCtrl : MonoBehaviour
{
    public CanvasGroup CG;

    public virtual void OpenScene()
    {
        gameObject.SetActive(true);
    }

    public virtual void CloseScene()
    {
        gameObject.SetActive(false);
    }
}

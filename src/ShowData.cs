/*
 * Shows a game value in the Text component on this GameObject, once when enabled and again each
 * time GameManager raises CheckDataEvent. Only the Gold type writes text.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class ShowData : MonoBehaviour
{
    private Text _showtext;

    public GameManager.DataType Type;

    private Text ShowText
    {
        get
        {
            // Looks up the Text component on first use and keeps it for later calls.
            if (_showtext == null)
            {
                _showtext = GetComponent<Text>();
            }
            return _showtext;
        }
    }

    void OnEnable()
    {
        CheckData(Type);
        GameManager.CheckDataEvent += CheckData;
    }

    void OnDisable()
    {
        GameManager.CheckDataEvent -= CheckData;
    }

    void CheckData(GameManager.DataType _dt)
    {
        // Switches on the raised type, not on the Type field, so any Gold event updates this
        // label.
        switch (_dt)
        {
            case GameManager.DataType.Gold:
                ShowText.text = GameManager.Gold.ToString();
                break;
        }
    }
}

/*
 * Rewrites the UI text with the player's current gold every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyCounter : MonoBehaviour
{

    [SerializeField][Tooltip("Текст значение денег")] private Text _textGold; // текст значение денег
    private void Update()
    {
        _textGold.text = "" + Player.Instance.NowGold();
    }
}

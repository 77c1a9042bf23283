/*
 * Hides the win and lose panels at start and subscribes to the player's Win and Lose events.
 * Either event shows its panel and stops time through Pauser.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIPanelFinish : MonoBehaviour
{
    [SerializeField] private RectTransform _panelLose;
    [SerializeField] private RectTransform _panelWin;
    [SerializeField] private Player _player;
    void Start()
    {
        _panelLose.gameObject.SetActive(false);
        _panelWin.gameObject.SetActive(false);
        _player.Win.AddListener(Win);
        _player.Lose.AddListener(Lose);
    }

    
    public void Lose()
    {
        _panelLose.gameObject.SetActive(true);
        Pauser.Instance.StopTime();
    }
    
    public void Win()
    {
        _panelWin.gameObject.SetActive(true);
        Pauser.Instance.StopTime();
    }

}

/*
 * Gives the player a free random card with a cooldown. AddCardFree adds a card only when
 * SetOfCards reports room, then disables the button and starts a countdown. Update draws the
 * countdown as a shrinking fill and ends it by re-enabling the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerCard : MonoBehaviour
{
    [SerializeField][Tooltip("Возможные карты в руку")] private GameObject _cardPrefab; // возможные карты в руку
    [SerializeField][Tooltip("Возможные настройки карты в руку")] private CardProperty[] _cardProperty; // возможные настройки карты в руку
    [SerializeField][Tooltip("Время перезарядки")] private float _timerFreeCard; // время воссоздания
    [SerializeField][Tooltip("Таймер перезарядки")] private Image _imgTimerOff; // таймер воссоздания
    [SerializeField][Tooltip("Кнопка покупки")] private Button _buttonFreeCard; // кнопка воссоздания 
    [Tooltip("Оставшееся время перезарядки")] private float _timer; //оставшееся время до воссоздания
    [Tooltip("Активный таймер /или нет")] private bool _timerOn; // запушен ли или нет
    private AudioSource AudioAddCard;
    private void Start()
    {
        // _timer starts at 0, so the cooldown image begins empty.
        _imgTimerOff.fillAmount = _timer / _timerFreeCard;
        // The sound source comes from this same GameObject.
        AudioAddCard = GetComponent<AudioSource>();
    }

    private void Update()
    {
        if (_timerOn)
        {
            _timer = _timer - Time.deltaTime;
            // Fill is remaining time over total time: 4 s left of 10 gives 0.4.
            _imgTimerOff.fillAmount = _timer / _timerFreeCard;
            if (_timer <= 0)
            {
                _timerOn = false;
                _buttonFreeCard.interactable = true;
            }
        }
    }
    private void StarTimer() //старт таймера воссоздания
    {
        _buttonFreeCard.interactable = false;
        _timerOn = true;
        _timer = _timerFreeCard;
        _imgTimerOff.fillAmount = 1;
    }
    public void AddCardFree()
    {
        if (SetOfCards.Instance.CheckFreePlaceHard())
        {
            StarTimer();
            // Random.Range with ints excludes the upper bound, so any index of _cardProperty can
            // be picked.
            int rundomCart= Random.Range(0, _cardProperty.Length);
            AudioAddCard.Play();
            SetOfCards.Instance.AddCard(_cardPrefab, _cardProperty[rundomCart]);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sells a random card. Each purchase raises the price by _priceUp, then the price falls back to
/// the start price over _timerFreeCard seconds.
/// </summary>
public class BuyCard : MonoBehaviour
{

    [SerializeField][Tooltip("Кнопка покупки")] private Button _buttonBuyCard; //  кнопка покупки
    [SerializeField][Tooltip("Возможные карта для покупки")] private GameObject _cardPrefab; // возможные карта для покупки
    [SerializeField][Tooltip("Возможные настройки карты для покупки")] private CardProperty[] _cardProperty; // возможные настройки карты для покупки

    [SerializeField][Tooltip("Цена покупки")] private float _price; // цена на покупку
    [Tooltip("Цена покупки")] private int _startPrice; // запоминаю начальную цену
    [SerializeField][Tooltip("Повышение Цена покупки")] private int _priceUp; // повышение цену
    [SerializeField][Tooltip("Время отката цены")] private float _timerFreeCard; // время отката цены
    [SerializeField][Tooltip("Текст Цена покупки")] private Text _textGold; // текст для цены
    private AudioSource AudioAddCard;

    private void Start()
    {
        // The start price is cut to a whole number, so any fraction set on _price is lost once the
        // price falls back.
        _startPrice = (int) _price;
        _textGold.text = ((int)_price).ToString();
        CheckGold();
        AudioAddCard = GetComponent<AudioSource>();
    }

    private void Update()
    {
        CheckGold(); 
        //проверка достаточно ли у игрока денег
        ChangePrices();
        //уменьшение цены на покупку
    }


    /// <summary>
    /// Покупка карты
    /// </summary>
    public void Bought()
    {
        if (SetOfCards.Instance.CheckFreePlaceHard())
        {
            // Gold is taken at the rounded-down price, the same amount CheckGold compares against.
            Player.Instance.RemoveGold((int)_price);
            AddCard();
            // The raise comes after the charge, so the next purchase pays more. With 100 and 50,
            // it pays 150.
            _price += _priceUp;
        }
    }

    /// <summary>
    /// Добавить карту в деку
    /// </summary>
    public void AddCard()
    {
        // The upper bound is exclusive, so any property can be chosen. The array must not be
        // empty.
        int numberCard = Random.Range(0, _cardProperty.Length); // выбор карты из доступных
        AudioAddCard.Play();
        SetOfCards.Instance.AddCard(_cardPrefab, _cardProperty[numberCard]);
    }

    private void CheckGold()
    {
        if (Player.Instance.NowGold() >= (int)_price)
        {
            _buttonBuyCard.interactable = true;
        }
        else
        {
            _buttonBuyCard.interactable = false;
        }
    }

    private void ChangePrices()
    {
        if (_price > _startPrice)
        {
            // Falls at _priceUp per _timerFreeCard seconds. With 50 over 10 s, it drops 5 per
            // second, so one purchase takes 10 s to wear off.
            _price -= _priceUp/_timerFreeCard*Time.deltaTime;
            _textGold.text = ((int)_price).ToString();
        }
        else
        {
            // Clamps any overshoot below the start price back to it.
            _price = _startPrice;
            _textGold.text = "" + _startPrice;
        }
    }
}

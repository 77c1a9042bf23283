/*
 * Shows one card definition at a time in a browsing UI. Start displays the first entry of the
 * serialized list, and NextCard and BackCard step a shared index through that list with
 * wraparound. Each step passes the chosen entry to UpdateCard, which copies its sprite and texts
 * into the UI and picks an icon by card type.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BestiaryCard : MonoBehaviour
{

    [SerializeField][Tooltip("Список ScriptableObj карт")] private CardProperty[] _listCard;
    private TypeCard _typeCard;
    [SerializeField][Tooltip("Образец карта")] private GameObject _objCard; //  образец карта
    [SerializeField] private Image _imagePriview;
    [SerializeField] private Image _imageIcon;
    [SerializeField] private TextMeshProUGUI _textTitle;
    [SerializeField] private TextMeshProUGUI _textSubTitle;
    [SerializeField] private TextMeshProUGUI _textDesc;
    [SerializeField] private Sprite _spriteStop;
    [SerializeField] private Sprite _spriteDead;
    [SerializeField] private Sprite _spriteForward;
    
    private float _timeDebuf;
    /// <summary>
    /// Index of the shown entry in _listCard; it starts at 0, matching the entry Start displays.
    /// </summary>
    private int _serialNumber;

    private void Start()
    {
        if (_listCard != null && _listCard.Length > 0)
        {
            UpdateCard(_listCard[0]);
        }
    }
    public void NextCard()
    {
        _serialNumber++;
        // Wraps past the end: with 3 entries, index 2 becomes 3 and is reset to 0.
        if (_serialNumber == _listCard.Length)
        {
            _serialNumber = 0;
        }
        UpdateCard(_listCard[_serialNumber]);
    }
    public void BackCard()
    {
        _serialNumber--;
        // Wraps before the start: with 3 entries, index 0 becomes -1 and is set to 2.
        if (_serialNumber < 0)
        {
            _serialNumber = _listCard.Length - 1;
        }
        UpdateCard(_listCard[_serialNumber]);
    }

    private void UpdateCard(CardProperty cardProperty)
    {
        _typeCard = cardProperty.TypeCard;
        _imagePriview.sprite = cardProperty.SpriteImageView;
        _textTitle.text = cardProperty.Title;
        _textSubTitle.text = cardProperty.SubTitle;
        _textDesc.text = cardProperty.Description;
        _timeDebuf = cardProperty.TimeDebuf;

        // A type outside these three leaves the icon from the previously shown card in place.
        if (_typeCard == TypeCard.stopEnemy)
        {
            _imageIcon.sprite = _spriteStop;
        }
        if (_typeCard == TypeCard.destroyEnemy)
        {
            _imageIcon.sprite = _spriteDead;
        }
        if (_typeCard == TypeCard.backupEnemy)
        {
            _imageIcon.sprite = _spriteForward;
        }
    }


}

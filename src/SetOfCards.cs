/*
 * Manages the hand as a fixed row of slots, one RectTransform per card. AddCard instantiates a
 * card prefab, gives it the parent canvas and its CardProperty, and parents it to the first empty
 * slot. CheckFreePlaceHard reports whether any slot is empty.
 */
using UnityEngine;

public class SetOfCards : SingletonBase<SetOfCards>
{
    [SerializeField]
    [Tooltip("Места для карт в руке")]
    private RectTransform[] _positionCard;
    [SerializeField]
    [Tooltip("Карты в руке")]
    private GameObject[] _cardInHand;

    void Start()
    {
        // Replaces any cards set in the inspector with an empty array sized to the slots.
        // Destroyed cards compare equal to null in Unity, so their slots count as free again.
        _cardInHand = new GameObject[_positionCard.Length];
    }

    void Update()
    {
        
    }

    public void AddCard(GameObject _objCard, CardProperty cardProperty)
    {
       GameObject _obj = Instantiate(_objCard);
       // GetComponentInParent<Canvas> searches this object and its ancestors for the nearest
       // Canvas.
       Canvas _canvas = GetComponentInParent<Transform>().GetComponentInParent<Canvas>();
        _obj.GetComponent<Card>().appointCanvas(_canvas);
        _obj.GetComponent<Card>().applyProperty(cardProperty);

        // If no slot is free, the new card stays at the scene root with no parent;
        // CheckFreePlaceHard tests for room beforehand.
        for (int i = 0; i < _cardInHand.Length; i++)
        {
            if (_cardInHand[i] == null)
            {
                _cardInHand[i] = _obj;
                _obj.transform.SetParent(_positionCard[i].transform, false);
                return;
            }
        } 
    }

    public bool CheckFreePlaceHard()
    {
        for (int i = 0;i < _cardInHand.Length;i++)
        {
            if (_cardInHand[i] == null)
            {
                return (true);
            }
        }
        return (false);
    }
}

/*
 * Makes a hand card draggable on a UI canvas and applies its effect where it is dropped.
 * applyProperty fills the card's texts, preview and type icon from a CardProperty. appointCanvas
 * must run before any drag, because OnDrag divides by the canvas scale factor. While dragging, a
 * 2D point test under the mouse outlines the enemy beneath it through Locked and UnLocked. On
 * release, a hit on layer 5 or no hit at all sends the card back to where the drag began; any
 * other hit runs UseCard, which plays the card sound, applies the effect by type and destroys the
 * card.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Card : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    RectTransform rectTransform;
    Canvas canvas;
    CanvasGroup canvasGroup;

    // Start position of the card
    Vector3 startPosition;

    private Enemy _enemy;


    private TypeCard _typeCard;
    [SerializeField]
    private Image _imagePriview;
    [SerializeField]
    private Image _imageIcon;
    [SerializeField]

    private TextMeshProUGUI _textTitle;
    [SerializeField]

    private TextMeshProUGUI _textSubTitle;
    [SerializeField]

    private TextMeshProUGUI _textDesc;
    [SerializeField]
    private Sprite _spriteStop;
    [SerializeField]
    private Sprite _spriteDead;
    [SerializeField]
    private Sprite _spriteForward;

    /// <summary>
    /// Duration in seconds passed to the target's StopTime or ForwardMove; copied from
    /// CardProperty.TimeDebuf.
    /// </summary>
    private float _timeDebuf;


    private Vector3 posGiz;

    private AudioSource AudioAddCard;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
        AudioAddCard = GetComponent<AudioSource>();
    }
    public void appointCanvas(Canvas _canvas)
    {
        canvas = _canvas;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Saved so that a drop that does not use the card can put it back here.
        startPosition = transform.position;

        canvasGroup.alpha = 0.6f;

        // Turning off blocksRaycasts lets UI pointer raycasts pass through the card while it is
        // being dragged; OnEndDrag turns it back on.
        canvasGroup.blocksRaycasts = false;
    }
    internal void applyProperty(CardProperty cardProperty)
    {
       
        _typeCard = cardProperty.TypeCard;
        _imagePriview.sprite = cardProperty.SpriteImageView;
        _textTitle.text = cardProperty.Title;
        _textSubTitle.text = cardProperty.SubTitle;
        _textDesc.text = cardProperty.Description;
        _timeDebuf = cardProperty.TimeDebuf;
        // Only the icon depends on the type; a type not matched here keeps the icon sprite it
        // already had.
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

    public void OnDrag(PointerEventData eventData)
    {
        // Dividing by the scale factor keeps the card under the cursor: with scaleFactor 2, a
        // 10-pixel mouse move shifts anchoredPosition by 5 units.
        rectTransform.anchoredPosition += eventData.delta / canvas.scaleFactor;

        // A ray with zero direction works as a point test at the mouse's world position, so only
        // colliders under the cursor are hit.
        Ray2D ray = new Ray2D((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
       
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);

        // The previous outline is cleared on every drag step before the new hit is checked, so at
        // most one enemy stays outlined at a time.
        if (_enemy != null)
        {
            _enemy.UnLocked();
            _enemy = null;
        }
        if ((hit.collider != null) && hit.collider.TryGetComponent<Enemy>(out var enemy))
        {
            _enemy = enemy;
            _enemy.Locked();
        }

    }


    public void OnEndDrag(PointerEventData eventData)
    {

        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        // The reference is left set here; the next drag step unlocks it again and clears it.
        if (_enemy != null)
        {
            _enemy.UnLocked();
        }

        Ray2D ray = new Ray2D((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 20000);

        
        if (hit)
        { 
            GameObject _obj = hit.collider.gameObject;
            // Layer 5 is Unity's default UI layer, so a drop onto any collider on that layer
            // returns the card, not only a drop onto the hand.
            if (_obj.layer == 5)//Если в руку
            {
                transform.position = startPosition;
                Debug.Log("Карта не использована, вернулась в руку ");
            }
            else
            {
                UseCard(_obj);
            }
        }
        else
        {
            transform.position = startPosition;
            Debug.Log("Карта не использована, вернулась в руку ");
        }

    }

    private void UseCard(GameObject _objTarget)
    {
        // The second Damage overload gives the spawned sound object a 2-second lifetime.
        Player.Instance.Damage(AudioAddCard.clip, 2f);
        Enemy _objEnemy = _objTarget.GetComponent<Enemy>();
        Debug.Log("Карта использована на объект: " + _objTarget.name);
        // destroyEnemy destroys whatever object was hit, with or without an Enemy component. The
        // other two types act only when an Enemy is present, and the card is destroyed either way.
        if (_typeCard == TypeCard.destroyEnemy)
        {
            Destroy(_objTarget);
        }
        if (_typeCard == TypeCard.stopEnemy && _objEnemy != null)
        {
            _objEnemy.StopTime(_timeDebuf);
        }
        if (_typeCard == TypeCard.backupEnemy && _objEnemy != null)
        {
            _objEnemy.ForwardMove(_timeDebuf);
        }

        Destroy(this.gameObject);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(posGiz, 10 );
    }
}

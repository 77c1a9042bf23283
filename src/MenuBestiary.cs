/*
 * Pages through a list of EnemyProperty assets on a bestiary screen. NextEnemy and BackEnemy move
 * _serialNumber with wraparound and call Show. Show copies the current entry's name, gold taken,
 * time and sprite into the UI, and picks the damage-type icon by enemy type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuBestiary : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Список ScriptableObj врагов")]
    private EnemyProperty[] _listEnemy;
    [SerializeField]
    [Tooltip("Имя")]
    private Text _text_Name;
    [SerializeField]
    [Tooltip("Отнимает")]
    private Text _text_TakeGold;
    [SerializeField]
    [Tooltip("Время отнятия")]
    private Text _text_TimeTakeGold;
    [SerializeField]
    [Tooltip("Изображение")]
    private Image _imageEnemy;
    [SerializeField]
    [Tooltip("Тип урона")]
    private Image _imageTypeEnemy;
    [SerializeField]
    [Tooltip("Тип урона")]
    private Sprite[] _sprite_imageTypeEnemy;

    /// <summary>
    /// Index into _listEnemy. It starts at 0, so the list must hold at least one entry when Start
    /// calls Show.
    /// </summary>
    private int _serialNumber;

    void Start()
    {
        Show();
    }


    void Update()
    {
        
    }

    public void NextEnemy()
    {
        _serialNumber++;
        // With 3 entries, stepping forward from 2 gives 3, which wraps to 0; BackEnemy from 0
        // gives -1, which wraps to 2.
        if (_serialNumber == _listEnemy.Length)
        {
            _serialNumber = 0;
        }
        Show();
    } 
    public void BackEnemy()
    {
        _serialNumber--;
        if (_serialNumber < 0  )
        {
            _serialNumber = _listEnemy.Length-1;
        }
        Show();
    }

    private void Show()
    {
        _text_Name.text = _listEnemy[_serialNumber].Name;
        _text_TakeGold.text = _listEnemy[_serialNumber].TakeGold.ToString();
        // A time of 0 or less is shown as a single space instead of a number.
        if (_listEnemy[_serialNumber].TimeTakeGold > 0)
        {
            _text_TimeTakeGold.text = _listEnemy[_serialNumber].TimeTakeGold.ToString();
        }
        else
        {
            _text_TimeTakeGold.text = " ";
        }
        _imageEnemy.sprite = _listEnemy[_serialNumber].SpriteView;
        switch (_listEnemy[_serialNumber].TypeEnemy)
        {

            // _sprite_imageTypeEnemy needs at least two sprites: index 0 for TakeMoney and index 1
            // for InfectsVirus.
            case TypeEnemy.TakeMoney:
                _imageTypeEnemy.sprite = _sprite_imageTypeEnemy[0];
                break;
            case TypeEnemy.InfectsVirus:
                _imageTypeEnemy.sprite = _sprite_imageTypeEnemy[1];
                break;

        }

    }


}

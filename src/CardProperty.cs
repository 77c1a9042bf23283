using UnityEngine;

/// <summary>
/// Card data asset; TimeDebuf is the stop or reverse duration in seconds.
/// </summary>
[CreateAssetMenu]
public sealed class CardProperty : ScriptableObject
{
    public TypeCard TypeCard;

    public float TimeDebuf;

    public Sprite SpriteImageView;

    public string Title;

    public string SubTitle;

    public string Description;

    public Color ColorEnemy = Color.white;
}

/*
 * Holds the data for one card, created in the editor and read by Card.applyProperty. It also
 * declares the card and enemy type enums used by Card, Enemy and MenuBestiary.
 */
using UnityEngine;


[CreateAssetMenu(fileName ="Card", menuName = "Objectivies/Card", order = 51)]
public partial class CardProperty : ScriptableObject
{
    public Sprite SpriteImageView;
    public string Title;
    public string SubTitle;
    [TextArea]
    public string Description;
    public TypeCard TypeCard;
    /// <summary>
    /// Effect duration in seconds for stopEnemy and backupEnemy cards.
    /// </summary>
    public float TimeDebuf;
    
}

public enum TypeCard
{
    stopEnemy,
    backupEnemy,
    destroyEnemy
}
public enum TypeEnemy
{
    TakeMoney,
    InfectsVirus
}

/*
 * Stats, sprite, sounds and tint for one enemy kind, created in the editor, copied into an Enemy
 * by SetProperty and shown by MenuBestiary.
 */
using UnityEngine;

[CreateAssetMenu]
public sealed class EnemyProperty : ScriptableObject
{
    public string Name;

    public float MoveSpeed;

    public Sprite SpriteView;

    public TypeEnemy TypeEnemy;

    public int TakeGold;
    public int TimeTakeGold;

    public AudioClip AudioAdd;
    public AudioClip AudioStep;
    public AudioClip AudioDamag;
    public Color ColorEnemy = Color.white;



}

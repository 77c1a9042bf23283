/*
 * Gives each card property asset one more color, white unless set.
 */
using UnityEngine;

public sealed partial class CardProperty : ScriptableObject
{
    public Color ColorEnemy = Color.white;
}

/*
 * Declares an empty abstract MonoBehaviour base type with no members.
 */
using UnityEngine;
public abstract class Entity : MonoBehaviour { }

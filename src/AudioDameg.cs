/*
 * Destroys its own game object _timerDead seconds after Start, or 20 seconds unless the value is
 * changed first.
 */
using UnityEngine;
public class AudioDameg : MonoBehaviour
{
    [SerializeField]
    public float _timerDead = 20;

    private void Start()
    {
        Invoke("dead", _timerDead);
    }

    void dead()
    {
        Destroy(this.gameObject);
    }

}

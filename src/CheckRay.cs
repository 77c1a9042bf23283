/*
 * Each frame casts a 3D ray from the main camera through this object's position, taken as a screen
 * point, and outlines any Enemy hit within 1000 units; nothing here clears that outline.
 */
using UnityEngine;

public class CheckRay : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        if (Physics.Raycast(Camera.main.ScreenPointToRay(transform.position), out var hit, 1000))
        {
            if (hit.collider.TryGetComponent<Enemy>(out var enemy))
            {
                enemy.Locked();
            }
        }
    }
    
}

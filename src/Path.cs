/*
 * Holds the ordered waypoints that enemies follow, exposed through Points, and draws green lines
 * between consecutive points in the Scene view.
 */
using UnityEngine;

public class Path : MonoBehaviour
{
    [SerializeField]
    private Transform[] _points;

    public Transform[] Points => _points;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;

        for (int i = 0; i < _points.Length; i++)
        {
            // Skips the last point, which has no next point to connect to; a path with one point
            // draws nothing.
            if (i < _points.Length - 1)
            {
                Gizmos.DrawLine(_points[i].transform.position, _points[i + 1].transform.position);
            }
        }
    }

    private void Start()
    {
        float pathLength = 0;

        for (int i = 0; i < _points.Length; i++)
        {
            for (int j = i + 1; j < _points.Length; j++)
            {
                float distance = Vector3.Distance(_points[i].position, _points[j].position);

                pathLength += distance;
            }
        }
    }

}

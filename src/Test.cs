using UnityEngine;

public class Test : MonoBehaviour
{
    public float raycastLength = 10f;

    /// <summary>
    /// Each frame, logs every 2D collider under the cursor within raycastLength with its layer
    /// name, and draws the ray in the Scene view.
    /// </summary>
    private void Update()
    {
        // Создание луча
        Ray2D ray = new Ray2D((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        // Проверка всех объектов на пути луча
        RaycastHit2D[] hits = Physics2D.RaycastAll(ray.origin, ray.direction, raycastLength);
        // RaycastAll returns every overlapping collider, not just the first.
        foreach (RaycastHit2D hit in hits)
        {
            // Получение информации о каждом объекте
            GameObject obj = hit.collider.gameObject;
            string objName = obj.name;
            int layer = obj.layer;

            // Вывод информации в консоль
            Debug.Log("Имя объекта: " + objName + ", Слой: " + LayerMask.LayerToName(layer));
        }

        // Отображение луча в Scene View
        Debug.DrawRay(ray.origin, ray.direction * raycastLength, Color.red);
    }
}

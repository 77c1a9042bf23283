/*
 * Animates a floating text that shows a gold amount. Start caches the text component, its alpha
 * and its position, then hides the text. Each StartShow call restores those values, sets the text
 * and restarts two countdown timers, which Update turns into a fade-out and an upward move.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShowTextChangeGold : MonoBehaviour
{
    public float fadeDuration = 2f;  // время выцветания текста
    public float moveDuration = 2f;  // время перемещения текста
    public float moveDistance = 80f;  // расстояние перемещения на оси Y
    private int _countGold;
    private TextMeshProUGUI textMeshPro;
    private float fadeTimer;
    private float moveTimer;
    private float initialAlpha;
    private Vector3 initialPosition;

    void Start()
    {
        textMeshPro = GetComponent<TextMeshProUGUI>();
        initialAlpha = textMeshPro.alpha;
        fadeTimer = 0f;
        moveTimer = 0f;
        initialPosition = transform.position;
        textMeshPro.text = "" + _countGold;
        textMeshPro.alpha = 0;
    }

    void Update()
    {
        fadeTimer -= Time.deltaTime;
        moveTimer -= Time.deltaTime;

        if (fadeTimer > 0)
        {
            // fadeTimer counts down, so alpha falls from its initial value to 0; with a 2 s
            // duration, 1 s in gives half the alpha.
            float newAlpha = Mathf.Lerp(0, initialAlpha, fadeTimer / fadeDuration);
            textMeshPro.alpha = newAlpha;
        }

        if (moveTimer > 0)
        {
            // This fraction rises from 0 to 1, so 1 s into a 2 s move the text sits 40 units above
            // its start.
            float newYPosition = Mathf.Lerp(initialPosition.y, initialPosition.y + moveDistance, (moveDuration - moveTimer) / moveDuration);
            Vector3 newPosition = new Vector3(initialPosition.x, newYPosition, initialPosition.z);
            transform.position = newPosition;
        }
    }

    public void StartShow(int countGold)
    {
        // Needs Start to have run first, since it uses the cached component, alpha and position.
        textMeshPro.alpha = initialAlpha;
        transform.position = initialPosition;
        fadeTimer = fadeDuration;
        moveTimer = moveDuration;
        textMeshPro.text = ""+ countGold + " р.";
    }
}

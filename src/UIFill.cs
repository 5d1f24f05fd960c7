/*
 * Keeps an Image's fillAmount equal to fillPercentage, which the change methods clamp to 0–1, and
 * writes it only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFill : MonoBehaviour {
    public float fillPercentage;
    private Image img;
    /// <summary>
    /// Starting at -1 makes the first Update write, since the fill starts at 1.
    /// </summary>
    private float prevValue = -1f;

    void Awake() {
        img = GetComponent<Image>();
        fillPercentage = 1f;
    }

    public void Update() {
        if ((fillPercentage - prevValue) == 0) return;
        prevValue = fillPercentage;
        img.fillAmount = fillPercentage;   
    }

    public void Increment(float amount = 0.01f) {
        fillPercentage = Mathf.Clamp01(fillPercentage + amount);
    }

    public void Decrement(float amount = 0.01f) {
        fillPercentage = Mathf.Clamp01(fillPercentage - amount);
    }

    public void SetFill(float amount) {
        fillPercentage = Mathf.Clamp01(amount);
    }
}

using UnityEngine;

/// <summary>
/// Lays the active children out in one row from x = 0, each its own width plus spacing.x after the
/// one before, so equal items sit at index * (width + spacing.x) as ScrollRectSnap expects. Runs
/// after every Update, like the engine's layout pass, so items added this frame are placed too.
/// </summary>
public class StretchGridLayoutGroup : MonoBehaviour {

    public Vector2 spacing;

    void LateUpdate() {
        float x = 0;

        for (int i = 0; i < transform.childCount; i++) {
            RectTransform child = transform.GetChild(i).GetComponent<RectTransform>();

            if (!child.gameObject.activeSelf) {
                continue;
            }

            child.anchoredPosition = new Vector2(x, child.anchoredPosition.y);
            x += child.rect.width + spacing.x;
        }
    }
}

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Steps a Scrollbar through a number of items and raises onSelect with the item's index.
/// </summary>
public class UIScrollbar : MonoBehaviour {

    public Scrollbar scrollbar;
    public UnityEvent<int> onSelect = new UnityEvent<int>();
    int __count;

    void Start() {
        // Moving the bar selects the item nearest its value.
        scrollbar.onValueChanged.AddListener(delegate(float value) {
            onSelect.Invoke(Mathf.RoundToInt(value * (__count - 1)));
        });
    }

    /// <summary>
    /// Makes the bar step through count items and selects the first.
    /// </summary>
    public void Size(int count) {
        __count = count;
        scrollbar.numberOfSteps = count;
        scrollbar.SetValueWithoutNotify(0f);
        onSelect.Invoke(0);
    }
}

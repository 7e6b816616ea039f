// Stand-in for the NGUI widgets the scripts use (UILabel, UICheckbox, UISlider): their state only,
// nothing is drawn; the host's taps and slides change it.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UICheckbox : MonoBehaviour
{
    public bool isChecked;

    /// <summary>The checkboxes that share a root make one radio group.</summary>
    public Transform radioButtonRoot;

    /// <summary>The tap: in a radio group it checks this one and unchecks the rest; alone it toggles.</summary>
    public void OnClick()
    {
        if (!radioButtonRoot)
        {
            isChecked = !isChecked;
            return;
        }
        foreach (var checkbox in Engine.All<UICheckbox>())
        {
            if (checkbox.radioButtonRoot == radioButtonRoot)
                checkbox.isChecked = checkbox == this;
        }
    }
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;
}

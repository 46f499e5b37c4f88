// Stand-in for Unity's UI (UnityEngine.UI): the state of a label, a button and a scrollbar; nothing
// is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Scrollbar : MonoBehaviour
    {
        float _value;
        /// <summary>The handler the scene wires to the scrollbar, called when its value moves.</summary>
        public Action<float> onValueChanged;

        public float value
        {
            get => _value;
            set { _value = Mathf.Clamp(value, 0, 1); onValueChanged?.Invoke(_value); }
        }
    }
}

// Stand-in for TextMesh Pro: text components, the input field (focus, text, end of editing) and the dropdown.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        string textField = "";
        public virtual string text { get => textField; set => textField = value ?? ""; }
    }
    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SelectionEvent : UnityEvent<string> { }

        string textField = "";
        internal static TMP_InputField focused;
        public TMP_Text textComponent { get; set; }
        public int characterLimit { get; set; }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SelectionEvent onSelect { get; set; } = new SelectionEvent();
        public SelectionEvent onDeselect { get; set; } = new SelectionEvent();
        public string text
        {
            get => textField;
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v[..characterLimit];
                if (v == textField) return;
                textField = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
        public bool isFocused => focused == this && isActiveAndEnabled;
        public void ActivateInputField() { if (focused != this) { focused = this; onSelect.Invoke(textField); } }
        public override void Select() { base.Select(); ActivateInputField(); }

        /// <summary>Host: the user focused this field and typed <paramref name="value"/>.</summary>
        public void HostType(string value) { ActivateInputField(); text = value; }
        /// <summary>Host: the user ended editing (Enter, or a click elsewhere).</summary>
        public void HostEndEdit() { if (focused == this) focused = null; onEndEdit.Invoke(textField); onDeselect.Invoke(textField); }
    }

    public class TMP_Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [Serializable] public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
        int valueField;
        public List<OptionData> options { get; set; } = new();
        public TMP_Text captionText { get; set; }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public int value
        {
            get => valueField;
            set
            {
                int v = options.Count == 0 ? 0 : Math.Clamp(value, 0, options.Count - 1);
                if (v == valueField) return;
                valueField = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }
        public void RefreshShownValue() { if (captionText != null && valueField < options.Count) captionText.text = options[valueField].text; }
        public void AddOptions(List<string> o) { foreach (var s in o) options.Add(new OptionData(s)); }

        // The list a click opens: a copy of the (inactive) template with one copy of its Toggle item per option, the
        // current one on; choosing an item sets the value and closes the list.
        public RectTransform template { get; set; }
        GameObject list;
        public void Show()
        {
            if (list != null || template == null || !isActiveAndEnabled || !interactable) return;
            // No blocker object is created here, so a click outside the list does not close it as
            // it does in TextMesh Pro.
            list = Instantiate(template.gameObject, transform);
            list.name = "Dropdown List";
            list.SetActive(true);
            var item = list.GetComponentInChildren<Toggle>(true);
            for (int i = 0; i < options.Count; i++)
            {
                var t = Instantiate(item, item.transform.parent);
                t.name = "Item " + i + ": " + options[i].text;
                t.GetComponentInChildren<TMP_Text>(true).text = options[i].text;
                t.SetIsOnWithoutNotify(i == valueField);
                int index = i;
                t.onValueChanged.AddListener(_ => { value = index; Hide(); });
            }
            item.gameObject.SetActive(false);
        }
        /// <summary>
        /// Hide destroys the list at once here, while TextMesh Pro first fades it out.
        /// </summary>
        public void Hide() { if (list != null) Destroy(list); list = null; }
    }
}

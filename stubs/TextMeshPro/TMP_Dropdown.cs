// Stand-in for TextMeshPro (TMPro), written for this project from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>Drop-down list. The host picks an option by setting value.</summary>
    public class TMP_Dropdown : Selectable
    {
        /// <summary>One entry of the list.</summary>
        [Serializable]
        public class OptionData
        {
            [UnityEngine.SerializeField]
            private string m_Text;

            public string text
            {
                get { return m_Text; }
                set { m_Text = value; }
            }

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                m_Text = text;
            }
        }

        /// <summary>Raised with the new index when the value changes.</summary>
        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [UnityEngine.SerializeField]
        private int m_Value;

        [UnityEngine.SerializeField]
        private List<OptionData> m_Options = new List<OptionData>();

        [UnityEngine.SerializeField]
        private DropdownEvent m_OnValueChanged = new DropdownEvent();

        public List<OptionData> options
        {
            get { return m_Options; }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        /// <summary>Index of the selected option; setting a different value raises onValueChanged.</summary>
        public int value
        {
            get { return m_Value; }
            set { SetValue(value, true); }
        }

        public void SetValueWithoutNotify(int input)
        {
            SetValue(input, false);
        }

        private void SetValue(int input, bool sendCallback)
        {
            if (input == m_Value || m_Options.Count == 0)
                return;
            m_Value = Math.Max(0, Math.Min(input, m_Options.Count - 1));
            if (sendCallback)
                m_OnValueChanged?.Invoke(m_Value);
        }

        public void AddOptions(List<OptionData> options)
        {
            m_Options.AddRange(options);
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
        }
    }
}

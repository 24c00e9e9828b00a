// Stand-in for I2 Localization (I2.Loc), written for this project from the game's calls.
// I2 fills "{[NAME]}" placeholders of the localized text with the parameter values. Here the text template
// is the text of the TMP_Text on the same GameObject: it is taken when parameters are first applied, and
// again whenever that text was changed by someone else since the last fill.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>Holds named parameters and fills them into the text of its GameObject.</summary>
    public class LocalizationParamsManager : MonoBehaviour
    {
        [Serializable]
        public struct ParamValue
        {
            public string Name;
            public string Value;
        }

        [SerializeField]
        public List<ParamValue> _Params = new List<ParamValue>();

        private string _template;
        private string _lastFilled;

        /// <summary>Sets a parameter; with localize the text is filled again.</summary>
        public void SetParameterValue(string ParamName, string ParamValue, bool localize = true)
        {
            bool found = false;
            for (int i = 0; i < _Params.Count; i++)
            {
                if (_Params[i].Name == ParamName)
                {
                    ParamValue entry = _Params[i];
                    entry.Value = ParamValue;
                    _Params[i] = entry;
                    found = true;
                    break;
                }
            }
            if (!found)
                _Params.Add(new ParamValue { Name = ParamName, Value = ParamValue });
            if (localize)
                Fill();
        }

        /// <summary>Fills the parameters into the TMP_Text of this GameObject.</summary>
        private void Fill()
        {
            TMP_Text target = GetComponent<TMP_Text>();
            if (target == null)
                return;
            string current = target.text ?? "";
            if (_template == null || current != _lastFilled)
                _template = current;
            string filled = _template;
            foreach (ParamValue param in _Params)
            {
                if (!string.IsNullOrEmpty(param.Name))
                    filled = filled.Replace("{[" + param.Name + "]}", param.Value ?? "");
            }
            _lastFilled = filled;
            target.text = filled;
        }
    }
}

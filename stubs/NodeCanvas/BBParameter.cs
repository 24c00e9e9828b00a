// Stand-in for NodeCanvas (NodeCanvas.Framework), written for this project from the game's calls.
// Here a parameter holds its value directly (no blackboard variables).
using System;

namespace NodeCanvas.Framework
{
    /// <summary>A task parameter holding a value.</summary>
    [Serializable]
    public class BBParameter<T>
    {
        [UnityEngine.SerializeField]
        private T _value;

        public BBParameter()
        {
        }

        public BBParameter(T value)
        {
            _value = value;
        }

        public T value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>True when no value is set (a destroyed UnityEngine.Object counts as none).</summary>
        public bool isNoneOrNull
        {
            get
            {
                object boxed = _value;
                if (boxed == null)
                    return true;
                UnityEngine.Object unityObject = boxed as UnityEngine.Object;
                return boxed is UnityEngine.Object && unityObject == null;
            }
        }

        public static implicit operator BBParameter<T>(T value)
        {
            return new BBParameter<T>(value);
        }

        public override string ToString()
        {
            if (isNoneOrNull)
                return "NULL";
            UnityEngine.Object unityObject = (object)_value as UnityEngine.Object;
            if (unityObject != null)
                return unityObject.name;
            return _value.ToString();
        }
    }
}

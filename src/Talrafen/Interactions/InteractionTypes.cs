/*
 * Asset that maps each interaction type to the UiRepresentation of its click point. The array is
 * indexed by the enum value.
 */
using System;
using UnityEngine;
using Talrafen.Util;
using Talrafen.WorldManagement;

namespace Talrafen.Interactions
{
public class InteractionTypes : ScriptableObject
{
    public enum Types
    {
        NONE,
        INTERACT,
        VIEW,
        WALK,
        LEAVE,
        PICK,
        DIALOGUE,
        /// <summary>
        /// COUNT is not a real type; it is the number of types and sets the array size.
        /// </summary>
        COUNT
    }
    
    [Serializable]
    public struct Element
    {
        public UiRepresentation uiRepresentation;
    }
    
    [SerializeField]
    [EnumNamedArrayProperty(typeof(Types))]
    private Element[] _clickPointPrefabs = new Element[(int) Types.COUNT];

    public Element Get(Types type)
    {
        // Types at or past COUNT return a default Element instead of reading past the array; for
        // example, PICK is 5 and reads slot 5.
        if (type >= Types.COUNT)
        {
            return default(Element);
        }
        return _clickPointPrefabs[(int) type];
    }
}
}

// Stand-in for NodeCanvas (ParadoxNotion.Design), written for this project from the game's calls.
using System;

namespace ParadoxNotion.Design
{
    /// <summary>Editor description of a task (does nothing here).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DescriptionAttribute : Attribute
    {
        public readonly string description;

        public DescriptionAttribute(string description)
        {
            this.description = description;
        }
    }
}

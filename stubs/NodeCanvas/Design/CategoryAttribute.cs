// Stand-in for NodeCanvas (ParadoxNotion.Design), written for this project from the game's calls.
using System;

namespace ParadoxNotion.Design
{
    /// <summary>Editor category of a task (does nothing here).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CategoryAttribute : Attribute
    {
        public readonly string category;

        public CategoryAttribute(string category)
        {
            this.category = category;
        }
    }
}

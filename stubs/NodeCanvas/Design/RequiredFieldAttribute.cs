// Stand-in for NodeCanvas (ParadoxNotion.Design), written for this project from the game's calls.
using System;

namespace ParadoxNotion.Design
{
    /// <summary>Marks a task field the editor requires (does nothing here).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RequiredFieldAttribute : Attribute
    {
    }
}

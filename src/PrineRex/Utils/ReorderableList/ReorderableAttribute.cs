using UnityEngine;

namespace PrineRex.Utils.ReorderableList
{
    /// <summary>
    /// Inspector hint: draws a ReorderableArray as a reorderable list. No effect at run time.
    /// </summary>
    public class ReorderableAttribute : PropertyAttribute
    {
    }
}

using UnityEngine;

namespace PrineRex.Utils.Tools
{
    /// <summary>
    /// Inspector hint: the field is shown only while the named bool field is true. It has no
    /// effect at run time.
    /// </summary>
    public class ConditionalAttribute : PropertyAttribute
    {
        public readonly string fieldName;

        public ConditionalAttribute(string fieldName)
        {
            this.fieldName = fieldName;
        }
    }
}

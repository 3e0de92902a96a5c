/*
 * Holds the value or values of one side of a binding in an object array. With the ONE constraint
 * each Add replaces the single stored value; otherwise values are appended, with duplicates (by
 * Equals) skipped while uniqueValues is true. Remove clears or splices out entries, and an empty
 * array is stored as null, so value reads null when nothing is bound.
 */
using System;
using System.Collections.Generic;
using strange.framework.api;

namespace strange.framework.impl
{
    public class SemiBinding : ISemiBinding, IManagedList
    {
        protected object[] objectValue;

        public SemiBinding()
        {
            constraint = BindingConstraintType.ONE;
            uniqueValues = true;
        }

        public System.Enum constraint { get; set; }

        public bool uniqueValues { get; set; }

        public IManagedList Add(object o)
        {
            // In ONE mode, and for the first value in any mode, a fresh one-slot array is made and
            // o ends up in slot 0.
            if (objectValue == null || (BindingConstraintType)constraint == BindingConstraintType.ONE)
            {
                objectValue = new object[1];
            }
            else
            {
                if (uniqueValues)
                {
                    int len = objectValue.Length;
                    for (int a = 0; a < len; a++)
                    {
                        object testValue = objectValue[a];
                        // Calls Equals on each stored element, so stored values must be non-null;
                        // a match leaves the array unchanged.
                        if (testValue.Equals(o))
                        {
                            return this;
                        }
                    }
                }
                object[] temp = objectValue;
                int tempLen = temp.Length;
                // The array grows by one copy per Add, keeping insertion order with the new value
                // last.
                objectValue = new object[tempLen + 1];
                temp.CopyTo(objectValue, 0);
            }
            objectValue[objectValue.Length - 1] = o;
            return this;
        }

        public IManagedList Add(object[] list)
        {
            foreach (object item in list)
            {
                Add(item);
            }
            return this;
        }

        public IManagedList Remove(object o)
        {
            // Calls o.Equals before the null test, so o must be non-null. Passing the stored array
            // itself clears everything; otherwise only the first equal element is removed.
            if (o.Equals(objectValue) || objectValue == null)
            {
                objectValue = null;
                return this;
            }
            int len = objectValue.Length;
            for (int a = 0; a < len; a++)
            {
                object item = objectValue[a];
                if (o.Equals(item))
                {
                    spliceValueAt(a);
                    return this;
                }
            }
            return this;
        }

        public IManagedList Remove(object[] list)
        {
            foreach (object item in list)
            {
                Remove(item);
            }
            return this;
        }

        /// <inheritdoc />
        public virtual object value
        {
            get
            {
                // ONE yields the lone element or null; any other constraint returns the whole
                // array, which may be null.
                if (constraint.Equals(BindingConstraintType.ONE))
                {
                    return objectValue != null ? objectValue[0] : null;
                }
                return objectValue;
            }
        }

        /// <summary>
        /// Remove a single value from objectValue
        /// </summary>
        /// <param name="splicePos">The position to remove from</param>
        protected void spliceValueAt(int splicePos)
        {
            // Assumes objectValue is non-null and splicePos is in range.
            object[] temp = new object[objectValue.Length - 1];
            int tempIndex = 0;
            int objLen = objectValue.Length;
            for (int a = 0; a < objLen; a++)
            {
                if (a == splicePos)
                {
                    // Shifts later elements down one slot. Splicing index 1 from [A, B, C]: A goes
                    // to 0, B is skipped, C goes to 1, giving [A, C].
                    tempIndex = -1;
                    continue;
                }
                temp[a + tempIndex] = objectValue[a];
            }
            // Removing the last value leaves null rather than an empty array, matching the state
            // before any Add.
            objectValue = temp.Length > 0 ? temp : null;
        }
    }
}

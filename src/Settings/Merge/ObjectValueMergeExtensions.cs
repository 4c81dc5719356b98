namespace Lanvania.Common.Settings.Merge
{
    #region Usings

    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Lanvania.Common.Logging;
    using Lanvania.Common.Settings.Data;

    #endregion

    public static class ObjectValueMergeExtensions
    {
        /// <summary>
        /// Merges the specified provided value into this instance. Any properties
        /// in the provided object will overwrite this instances same-named property (if they are different).
        /// </summary>
        /// <param name="originalValue">The original value.</param>
        /// <param name="valueToMerge">The value to merge.</param>
        /// <param name="log">The log.</param>
        /// <returns>True if any values were changed (not including behavior), otherwise false.</returns>
        /// <remarks>Within properties, same-named lists are also merged. Same-named properties will merge recursively, however if the type of the property 
        /// is different this will create an error.</remarks>
        public static bool Merge(
            this ObjectValue originalValue,
            ObjectValue valueToMerge,
            bool onlyMergeReplaceLocal = false,
            IPreLogger log = null)
        {
            // A null source is a no-op, but a null originalValue throws here because this is an
            // extension call.
            if (valueToMerge == null)
            {
                return false;
            }

            var changed = false;
            // Only properties that already exist on the original are considered. Properties that
            // appear only in valueToMerge are never added.
            foreach (PropertyValue testProperty in originalValue.PropertyValues)
            {
                // Properties are matched by exact, case-sensitive name. If a name is duplicated in
                // valueToMerge, only the first occurrence is used.
                PropertyValue propValue =
                    valueToMerge.PropertyValues.FirstOrDefault(x => x.PropertyName == testProperty.PropertyName);
                if (propValue != null)
                {
                    // The value is captured before merging so the debug log can show the old and
                    // new values.
                    var lastVal = testProperty.Value;
                    // A null logger is passed on purpose, so nested merges write no log entries
                    // and only this level logs.
                    if (testProperty.Merge(propValue, onlyMergeReplaceLocal, null))
                    {
                        changed = true;
                        
                        if (log != null)
                        {
                            log.LogDebug(
                                "Original value for setting property '{0}' changed from '{1}' to '{2}'",
                                testProperty.PropertyName,
                                lastVal,
                                testProperty.Value);
                        }
                    }
                }
            }

            return changed;
        }

        /// <summary>
        /// Merges the property behaviors from one object to the next
        /// </summary>
        /// <param name="originalValue">Original value to set the behaviors on</param>
        /// <param name="valueToMerge">Value to get the behaviors from</param>
        /// <param name="log">Log for debug</param>
        /// <returns>True if anything has changed, else, false</returns>
        public static bool MergeBehaviors(
            this ObjectValue originalValue, ObjectValue valueToMerge, IPreLogger log = null)
        {
            if (valueToMerge == null)
            {
                return false;
            }

            var changed = false;
            // Works like Merge but takes over only Behavior, so Merge's return value does not
            // count behavior changes.
            foreach (PropertyValue testProperty in originalValue.PropertyValues)
            {
                PropertyValue propValue =
                    valueToMerge.PropertyValues.FirstOrDefault(x => x.PropertyName == testProperty.PropertyName);
                if (propValue != null)
                {
                    var lastBehavior = testProperty.Behavior;
                    if (testProperty.MergeBehavior(propValue))
                    {
                        changed = true;
                        if (log != null)
                        {
                            log.LogDebug(
                                "Behavior on setting property '{0}' changed from '{1}' to '{2}'",
                                testProperty.PropertyName,
                                lastBehavior,
                                testProperty.Behavior);
                        }
                    }
                }
            }

            return changed;
        }

        /// <summary>
        /// Compares only public fields of the runtime type of val1. Properties are not compared,
        /// and val1 must not be null. Equals is used, so fields of reference type count as equal
        /// only when that type defines equality.
        /// </summary>
        public static List<Variance> DetailedCompare<T>(this T val1, T val2)
        {
            var f1 = val1.GetType().GetFields();
            return
                f1.Select(f => new Variance { Prop = f.Name, ValA = f.GetValue(val1), ValB = f.GetValue(val2), Obj = f })
                    .Where(v => !Equals(v.ValA, v.ValB))
                    .ToList();
        }
    }

    public class Variance
    {
        public string Prop { get; set; }

        public object ValA { get; set; }

        public object ValB { get; set; }

        public object Obj { get; set; }

        public override string ToString()
        {
            return Obj + "." + Prop + " : " + ValA + " => " + ValB;
        }
    }
}

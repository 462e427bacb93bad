/*
 * Holds a comparer that never reports two keys as equal, membership tests written on the value
 * being looked for, and a hookup that rereads a control's bound values when its data source raises
 * PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

namespace CytaDor.Utilities
{
    public class DuplicateKeyComparer<TKey> : IComparer<TKey> where TKey : IComparable
    {
        public int Compare(TKey x, TKey y)
        {
            // Returning -1 instead of 0 means a sorted collection built with this comparer never
            // sees a duplicate and keeps every equal key, but lookups by key never match either.
            int result = x.CompareTo(y);

            if (result == 0)
                return -1;   // Handle equality as beeing greater
            else
                return result;
        }
    }

    public static class TypeExtensions
    {
     
        public static bool ContainsAny<T>(this T @this, params T[] possibles)
        {
            // An empty list of possibles gives false.
            return possibles.Contains(@this);
        }

        public static bool ContainsAny<T>(this T @this, List<T> possibles)
        {
            return possibles.Contains(@this);
        }
    }

    public static class BindingExtensions
    {
        /// <summary>
        /// Mono's Binding follows a data source only through "&lt;Property&gt;Changed" events, not
        /// INotifyPropertyChanged (as in LordaDexGroupBox), so each control's bound value is read
        /// again when its source reports that property.
        /// </summary>
        public static void FollowBoundSources(params Control[] controls)
        {
            foreach (Control control in controls)
            {
                // Each control gets its own source and handler, captured by the lambdas below, so
                // resubscribing touches only that control.
                INotifyPropertyChanged source = null;
                PropertyChangedEventHandler changed = (s, e) =>
                {
                    foreach (Binding binding in control.DataBindings)
                    {
                        if (binding.BindingMemberInfo.BindingField == e.PropertyName)
                            Invoker.Gui(control, binding.ReadValue);
                    }
                };
                control.DataBindings.CollectionChanged += (s, e) =>
                {
                    if (source != null) source.PropertyChanged -= changed;
                    // Only the first binding's data source is followed, and only if it implements
                    // INotifyPropertyChanged; removing the last binding just unsubscribes.
                    source = control.DataBindings.Count > 0 ? control.DataBindings[0].DataSource as INotifyPropertyChanged : null;
                    if (source != null) source.PropertyChanged += changed;
                };
            }
        }
    }
}

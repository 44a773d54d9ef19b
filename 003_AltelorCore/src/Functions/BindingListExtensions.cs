/*
 * Extension helpers for BindingList: adding single items or batches while skipping nulls, and
 * reading the runtime type of a list's first element.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Altelor.Core.Functions
{
    public static class BindingListExtensions
    {
        public static void AddIfNotNull<T>(this BindingList<T> bindingList, T item) where T : class
        {
            if (item != null)
                bindingList.Add(item);
        }

        public static void AddRange<T>(this BindingList<T> bindingList, IEnumerable<T> items) where T : class
        {
            try
            {
                // Change notifications are off while adding, so no Add raises a ListChanged event;
                // the finally block turns them back on and ResetBindings raises one reset, even
                // when enumerating items throws.
                bindingList.RaiseListChangedEvents = false;

                foreach (var item in items)
                    if (item != null)
                        bindingList.Add(item);
            }
            finally
            {
                bindingList.RaiseListChangedEvents = true;
                bindingList.ResetBindings();
            }
        }

        public
            static System.Type GetItemType(this IList items)
        {
            System.Type result = null;

            if (items != null && items.Count > 0) result = items[0].GetType();

            return result;
        }
    }
}

/*
 * Null tests that work as extension calls even on a null reference, a non-empty test that reads
 * only the first element and treats null as empty, and a helper that checks or unchecks every
 * CheckedListBox item.
 */
using System.Collections;
using System.Windows.Forms;

namespace LogoPayrollApp.LogoApp
{
    public static class Extensions
    {
        public static bool isAssigned(this object value)
        {
            return value != null;
        }

        public static bool isNotAssigned(this object value)
        {
            return value == null;
        }

        public static bool HasItems(this IEnumerable items)
        {
            return items != null && items.GetEnumerator().MoveNext();
        }

        public static void CheckAll(this CheckedListBox listBox, bool check)
        {
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                listBox.SetItemChecked(i, check);
            }
        }
    }
}

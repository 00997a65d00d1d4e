// Stand-in for the XUtils library (XUtilsGlobalDeskTop): enum members listed in a WPF combo box.
using System.Windows.Controls;
using XUtils.Delegates;

namespace XUtils.Enum
{
    public static class Enum02<T> where T : struct, System.Enum
    {
        /// <summary>
        /// Refills cb with the members of T (names starting with '_' are helper parts, not
        /// listed), then selects selected. Each text is getText(cb.Name + member name), or the
        /// member name where there is no text.
        /// </summary>
        public static void ToComboBox(ComboBox cb, T selected, DalegatesUniversal.DelegateUniversalStringToString getText)
        {
            cb.Items.Clear();
            ComboBoxItem itemSelected = null;
            foreach (string name in System.Enum.GetNames(typeof(T)))
            {
                if (name.StartsWith("_"))
                    continue;
                T value = (T)System.Enum.Parse(typeof(T), name);
                string text = getText != null ? getText(cb.Name + name) : null;
                ComboBoxItem item = new ComboBoxItem { Content = text ?? name, Tag = value };
                cb.Items.Add(item);
                if (itemSelected == null && value.Equals(selected))
                    itemSelected = item;
            }
            cb.SelectedItem = itemSelected;
        }

        /// <summary>The member of the selected item, default(T) when nothing is selected.</summary>
        public static T FromComboBox(ComboBox cb)
        {
            ComboBoxItem item = cb.SelectedItem as ComboBoxItem;
            return item != null ? (T)item.Tag : default(T);
        }
    }
}

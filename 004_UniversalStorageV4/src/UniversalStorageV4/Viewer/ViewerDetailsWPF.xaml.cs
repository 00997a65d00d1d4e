/*
 * Shows a tree of data nodes one level at a time in a data grid, where the columns depend on the
 * value type of the current node's children. Each listed row keeps its node in the value's Tag, so
 * double-click, edit, remove and select can map a row back to the tree. The fields actualNode,
 * actualDataType, dataToShow and itemToShowSelected are shared by every handler and are reset by
 * ShowNode, which each navigation step ends with. Callers set the public properties and
 * setupGlobal before the window loads, because WindowLoaded reads them and then shows
 * DataNodeRoot. A successful selection is returned in DataNodeSelected with DialogResult set to
 * true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using UniversalDataV4;
using UniversalDataV4.Constants;
using static UniversalDataV4.Constants.ConstantItems;
using UniversalDataV4.Convert;
using UniversalDataV4.InfGroups;
using UniversalDataV4.Items;
using UniversalDataV4.Node;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.ValuesItems;
using UniversalDataV4.Viewers;
using XUtils.Setup;

namespace UniversalStorageV4.Viewer
{
    public partial class ViewerDetailsWPF : Window
    {
        /// <summary>
        /// Must be assigned before the window loads and before it closes: WindowLoaded reads the
        /// grid font size from it, and WindowClosing writes the size back and saves.
        /// </summary>
        public XUtils.Setup.SetupWrapper<SetupGlobal> setupGlobal = null;
        /// <summary>
        /// Numbers the rows as ShowNode lists them, and is reset to zero there, in CreateNewColumns
        /// and on double-click. Being static, one counter is shared by every open instance of this
        /// window.
        /// </summary>
        private static int itemsCount = 0;

        /// <summary>
        /// Node whose children are listed at the moment. ShowNode and bBackClick change it, and
        /// create and remove work on its children.
        /// </summary>
        private DataNodeBase actualNode = null;
        /// <summary>
        /// The columns are built once and reused: ShowNode and CreateNewColumns clear the grid's
        /// columns and add back the subset that fits the current data type.
        /// </summary>
        private DataGridTextColumn columnNumber = new DataGridTextColumn { Header = "...", MinWidth = 30, Binding = new Binding("Number") };
        private DataGridTextColumn columnType = new DataGridTextColumn { Header = "Typ", MinWidth = 30, Binding = new Binding("Type") };
        /// <summary>
        /// Shows the DateTime text but sorts by dateTimeNoStr, so sorting does not follow string
        /// order.
        /// </summary>
        private DataGridTextColumn columnDateTime = new DataGridTextColumn { Header = " Datum / Čas ", MinWidth = 100, Binding = new Binding("DateTime"), SortMemberPath = "dateTimeNoStr" };
        private DataGridTextColumn columnName = new DataGridTextColumn { Header = " Jméno ", Binding = new Binding("Name") };
        /// <summary>
        /// Binds to the same Name property as columnName and differs only in the header. Patient
        /// lists use columnName, and device, visit and measure lists use this one.
        /// </summary>
        private DataGridTextColumn columnNameValue = new DataGridTextColumn { Header = " Název ", Binding = new Binding("Name") };
        private DataGridTextColumn columnIdent = new DataGridTextColumn { Header = " Datum narození ", MinWidth = 100, Binding = new Binding("Ident") };
        private DataGridTextColumn columnNote = new DataGridTextColumn { Header = " Poznámka ", Width = new DataGridLength(1, DataGridLengthUnitType.Star), Binding = new Binding("Note") };
        private DataGridTextColumn columnValue = new DataGridTextColumn { Header = " Hodnota ", Width = new DataGridLength(1, DataGridLengthUnitType.Star), Binding = new Binding("Value") };

        /// <summary>
        /// Rebuilt by ShowNode with the current node's value and the values of its ancestors up to,
        /// but not including, the parent-less root, ordered from the top down.
        /// </summary>
        private List<DataValueExtBase> cesta = new List<DataValueExtBase>();
        /// <summary>
        /// Value type of the first child of actualNode whose Value could be read, or Undefined when
        /// there is no node or no such child. It picks the columns, the sort key and which action
        /// checkboxes and Select are enabled.
        /// </summary>
        private UniversalDataV4.Constants.ConstantTypes.EnumDataValueType actualDataType = UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.Undefined;
        /// <summary>
        /// ItemsSource of the normal node listing. The double-click views replace the ItemsSource
        /// with other collections until ShowNode binds this one again.
        /// </summary>
        public ObservableCollection<ItemToShow> dataToShow = new ObservableCollection<ItemToShow>();

        /// <summary>
        /// Selection that is remembered, then restored after sorting, after ShowNode and after a
        /// new patient is created.
        /// </summary>
        private ItemToShow itemToShowSelected = null;

        /// <summary>
        /// The defaults below only take effect if the caller does not set the properties before the
        /// window loads, because WindowLoaded and the handlers read them later.
        /// </summary>
        public ViewerDetailsWPF()
        {
            InitializeComponent();

            MaxLevel = DataNodeBase.EnumType.Patient;
            MinLevel = DataNodeBase.EnumType.Device;

            SelectLevel = Constants.EnumSelectLevelType.DeviceOne;

            HideVisitAndMeasureLevels = true;
        }

        /// <summary>
        /// Node shown on load, and shown again when a new patient becomes the only row.
        /// </summary>
        public DataNodeBase DataNodeRoot { get; set; }

        /// <summary>
        /// When true, navigation and the breadcrumb skip visit and measure nodes, and each new
        /// patient gets one visit child with one measure child.
        /// </summary>
        public bool HideVisitAndMeasureLevels { get; set; }

        public UniversalDataV4.Node.DataNodeBase.EnumType MaxLevel { get; set; }

        /// <summary>
        /// Double-click does not descend into a node of this type.
        /// </summary>
        public UniversalDataV4.Node.DataNodeBase.EnumType MinLevel { get; set; }

        /// <summary>
        /// Flag set tested bitwise in ShowNode to decide whether Select is enabled for the listed
        /// type.
        /// </summary>
        public Constants.EnumSelectLevelType SelectLevel { get; set; }

        /// <summary>
        /// Applies only to InfoDevice children while ShowAll is false. A device is listed only if
        /// its name matches this value when it is set, and is also in DeviceNames when that array
        /// is non-empty.
        /// </summary>
        public string DeviceName { get; set; }

        public string[] DeviceNames { get; set; }

        /// <summary>
        /// Shown in the title, and stored as the only doctor name of each patient created here.
        /// </summary>
        public string DoctorActual { get; set; }

        public string HeaderText { get; set; }

        /// <summary>
        /// Result of bSelectClick, with one entry per selected row.
        /// </summary>
        public StorageDataValueInfo[] DataNodeSelected { get; set; }

        /// <summary>
        /// Mirrors cbShowAll. When true, the device-name filters in ShowNode are bypassed.
        /// </summary>
        private bool ShowAll { get; set; }

        /// <summary>
        /// Builds the shared header and cell styles, sets the title, hooks the grid events and font
        /// size, then shows the root node. It has to finish before any handler that relies on the
        /// columns having styles.
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            ShowAll = false;

            Style columnHeaderStyle1 = new Style(typeof(DataGridColumnHeader));
            columnHeaderStyle1.Setters.Add(new Setter() { Property = Control.HorizontalContentAlignmentProperty, Value = HorizontalAlignment.Center });
            columnHeaderStyle1.Setters.Add(new Setter() { Property = Control.FontWeightProperty, Value = FontWeights.ExtraBold });
            columnNumber.HeaderStyle = columnType.HeaderStyle = columnDateTime.HeaderStyle = columnName.HeaderStyle = columnNameValue.HeaderStyle = columnIdent.HeaderStyle = columnHeaderStyle1;

            Style columnHeaderStyle2 = new Style(typeof(DataGridColumnHeader));
            columnHeaderStyle2.Setters.Add(new Setter() { Property = Control.FontWeightProperty, Value = FontWeights.ExtraBold });
            columnValue.HeaderStyle = columnNote.HeaderStyle = columnHeaderStyle2;

            Style cellStyleV1 = new Style(typeof(DataGridCell));
            cellStyleV1.Setters.Add(new Setter() { Property = TextBlock.TextAlignmentProperty, Value = TextAlignment.Center });
            cellStyleV1.Setters.Add(new Setter() { Property = Control.HorizontalAlignmentProperty, Value = HorizontalAlignment.Stretch });
            cellStyleV1.Setters.Add(new Setter() { Property = Control.FontWeightProperty, Value = FontWeights.Bold });
            columnNumber.CellStyle = columnType.CellStyle = columnDateTime.CellStyle = columnName.CellStyle = columnNameValue.CellStyle = columnIdent.CellStyle = columnNote.CellStyle = cellStyleV1;


            Style cellStyleV2 = new Style(typeof(DataGridCell));
            cellStyleV2.Setters.Add(new Setter() { Property = Control.FontWeightProperty, Value = FontWeights.Bold });
            columnValue.CellStyle = columnNote.CellStyle = cellStyleV2;
            // Example: with HeaderText "X" and DoctorActual null, the title is "Datové úložiště  -
            // X [ Uživatel: Nulovy ]".
            Title = "Datové úložiště " + (string.IsNullOrEmpty(HeaderText) ? "" : " - " + HeaderText) + " [ Uživatel: " + (string.IsNullOrEmpty(DoctorActual) ? "Nulovy" : DoctorActual) + " ]";
            // Done after the title so the title shows the placeholder, while later code such as
            // creating a patient stores an empty string rather than null.
            if (DoctorActual == null)
                DoctorActual = "";
            // Keeps the last single selected row so it can be restored after the grid is rebuilt
            // or sorted.
            dgViewDetails.SelectionChanged += (a, b) =>
            {
                itemToShowSelected = (a as DataGrid).SelectedItem as ItemToShow;
            };
            // Each header-click sort re-applies the remembered selection and scrolls it into view.
            dgViewDetails.Sorting += (a, b) =>
            {
                SelectItemToShow();
            };
            dgViewDetails.ItemsSource = dataToShow;
            dgViewDetails.FontSize = setupGlobal.Items.fontSize;

            ShowNode(DataNodeRoot);
        }

        /// <summary>
        /// Replaces the brush stored under the key MyFillBrush in this window's resources with a
        /// new solid brush of the given color.
        /// </summary>
        public void SetColorForSelection(Color color)
        {
            this.Resources["MyFillBrush"] = new SolidColorBrush(color);
        }

        /// <summary>
        /// Formats a value for display. Data values and time-span items use their GUI text form,
        /// and anything else falls back to ToString.
        /// </summary>
        private void OnValueShow(TextBox element, object dataValue)
        {
            DataValueExtBase dataValueExt = dataValue as DataValueExtBase;
            if (dataValueExt != null)
            {
                element.Text = dataValueExt.ToString(UniversalDataV4.Convert.DataConvert.EnumOutType.ToGui, UniversalDataV4.Convert.DataConvert.EnumStringFormat.ToGui);
                return;
            }
            ItemTimeSpanValueBase dataValueSpan = dataValue as ItemTimeSpanValueBase;
            if (dataValueSpan != null)
            {
                element.Text = dataValueSpan.ToString(UniversalDataV4.Convert.DataConvert.EnumOutType.ToGui, UniversalDataV4.Convert.DataConvert.EnumStringFormat.ToGui);
                return;
            }
            element.Text = dataValue.ToString();
        }

        /// <summary>
        /// Lists the children of dataNode. It resets all listing state, finds the child value type,
        /// picks the columns, fills and sorts the rows, then rebuilds the breadcrumb and sets
        /// Select's enabled state.
        /// </summary>
        private void ShowNode(DataNodeBase dataNode)
        {
            itemsCount = 0;
            actualNode = dataNode;

            dgViewDetails.ItemsSource = null;
            dataToShow.Clear();
            actualDataType = UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.Undefined;
            // The Type and DateTime columns lead every listing, and the type-specific columns are
            // appended after them.
            CreateNewColumns(columnType, columnDateTime);

            if (actualNode == null)
            {
                EnableDisableAction(null, null);
                return;
            }

            // Reading Value.DataValueType can throw, for example when a child has no value, so
            // each child is tried in turn and the first one that succeeds sets the type for the
            // whole list.
            DataNodeBase[] dataNodes = dataNode.GetChildren();
            if (dataNodes.Length > 0)
                for (int i = 0; i < dataNodes.Length; i++)
                {
                    try
                    {
                        actualDataType = dataNodes[i].Value.DataValueType;
                        break;
                    }
                    catch
                    { }
                }
            else
            {
                if ((actualDataType != UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.Undefined) && (actualDataType != UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemPatient))
                    bBackClick(null, null);

                EnableDisableAction(null, null);
                return;
            }

            EnableDisableAction(null, null);

            // When no child value could be read, the grid keeps only the two base columns and
            // stays empty.
            if (actualDataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.Undefined)
                return;

            switch (actualDataType)
            {
                case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemPatient:
                    dgViewDetails.Columns.Add(columnName);
                    dgViewDetails.Columns.Add(columnIdent);
                    dgViewDetails.Columns.Add(columnNote);
                    break;

                case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemDevice:
                case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemVisit:
                case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemMeasure:
                    dgViewDetails.Columns.Add(columnNameValue);
                    dgViewDetails.Columns.Add(columnNote);
                    break;

                default:
                    dgViewDetails.Columns.Add(columnValue);
                    break;
            }

            // Null values are skipped. Example: with DeviceName "A" and DeviceNames {"A", "B"}, a
            // device named "B" fails the first test and is not listed.
            foreach (DataNodeBase dn in dataNodes)
            {
                DataValueExtBase dataValue = dn.Value;

                if (dataValue == null)
                    continue;

                if (!ShowAll)
                {
                    if (dataValue.DataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoDevice)
                    {
                        if ((!string.IsNullOrWhiteSpace(DeviceName)))
                            if (DeviceName != dataValue.Name)
                                continue;
                        if (DeviceNames != null && DeviceNames.Length > 0)
                            if (!DeviceNames.Contains(dataValue.Name))
                                continue;
                    }
                }
                // Tag links each value back to its node. Double-click, edit, remove and select all
                // rely on this.
                dataValue.Tag = dn;
                dataToShow.Add(new ItemToShow() { Number = itemsCount++, data = dataValue });
            }

            dgViewDetails.ItemsSource = dataToShow;

            // Patient lists sort by name, and every other list sorts by dateTimeNoStr.
            if (actualDataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemPatient)
                SortItemToShow("Name");
            else
                SortItemToShow("dateTimeNoStr");

            // A single row is preselected, so a one-item list is ready for Go, Edit or Select.
            if (dataToShow.Count == 1)
                itemToShowSelected = dataToShow[0];
            if (itemToShowSelected != null)
            {
                dgViewDetails.SelectedItem = itemToShowSelected;
                dgViewDetails.Focus();
            }


            // The breadcrumb walks up from actualNode while a node has a value and a parent, so
            // the root is never included. Each level is prepended as " -> [type] name", and the
            // leading four characters " -> " are removed at the end.
            if (actualNode.Value != null)
            {
                cesta.Clear();
                cesta.Insert(0, actualNode.Value);
                StringBuilder stringBuilderCesta = new StringBuilder();
                DataNodeBase data = actualNode;
                // Declared outside the loop, so a level of an unmatched type reuses the label of
                // the level below it.
                string typeData = string.Empty;
                while (data.Value != null && data.Parent != null)
                {
                    if (data.Value.DataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoPatient)
                        typeData = "Pacient";
                    if (data.Value.DataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoVisit)
                        typeData = "Návštěva";
                    if (data.Value.DataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoMeasure)
                        typeData = "Měření";
                    if (data.Value.DataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoDevice)
                        typeData = "Program";
                    if (data.Value.DataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.GroupedSetList)
                        typeData = "Set";
                    if (data.Value.DataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.GroupedList)
                        typeData = "List";

                    if (data != actualNode)
                        cesta.Insert(0, data.Value);
                    bool typeDataShow = true;
                    if (HideVisitAndMeasureLevels)
                    {
                        if (data.Value.DataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoVisit)
                            typeDataShow = false;

                        if (data.Value.DataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoMeasure)
                            typeDataShow = false;
                    }
                    if (typeDataShow)
                        stringBuilderCesta.Insert(0, (!string.IsNullOrWhiteSpace(data.Value.Name) ? data.Value.Name : "...")).Insert(0, "[" + typeData + "] ").Insert(0, " -> ");
                    data = data.Parent;
                }
                // Example: a device D1 under a patient P1 under the root gives "[Pacient] P1 ->
                // [Program] D1".
                if (stringBuilderCesta.Length > 4)
                    stringBuilderCesta.Remove(0, 4);
                tbStoragePath.Text = stringBuilderCesta.ToString();

            }

            // Select stays off for empty lists. Patient and device lists need a matching One or
            // Many flag, and any other type needs SelectLevel to equal All exactly.
            this.bSelect.IsEnabled = false;
            if (dataNodes != null && dataNodes.Length > 0)
                switch (actualDataType)
                {
                    case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemPatient:
                        this.bSelect.IsEnabled = (SelectLevel & Constants.EnumSelectLevelType.PatientOne) != 0 || (SelectLevel & Constants.EnumSelectLevelType.PatientMany) != 0;
                        break;

                    case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemDevice:
                        this.bSelect.IsEnabled = (SelectLevel & Constants.EnumSelectLevelType.DeviceOne) != 0 || (SelectLevel & Constants.EnumSelectLevelType.DeviceMany) != 0;
                        break;

                    default:
                        this.bSelect.IsEnabled = SelectLevel == Constants.EnumSelectLevelType.All;
                        break;
                }
        }

        /// <summary>
        /// Replaces any earlier sort on the default view of whatever is currently bound, sorts
        /// ascending by the given property, then restores the remembered selection.
        /// </summary>
        private void SortItemToShow(string itemName)
        {
            ICollectionView view = CollectionViewSource.GetDefaultView(dgViewDetails.ItemsSource);
            view.SortDescriptions.Clear();
            view.SortDescriptions.Add(new SortDescription(itemName, ListSortDirection.Ascending));
            view.Refresh();

            SelectItemToShow();
        }

        /// <summary>
        /// Does nothing when no row is remembered. Otherwise it reselects and focuses the row and
        /// scrolls it into view.
        /// </summary>
        private void SelectItemToShow()
        {
            if (itemToShowSelected != null)
            {
                dgViewDetails.SelectedItem = itemToShowSelected;
                dgViewDetails.Focus();
                dgViewDetails.ScrollIntoView(itemToShowSelected);
            }
        }

        /// <summary>
        /// Also called from bGoClick with null arguments. The Shift state is read from the
        /// keyboard, not from the event, so holding Shift while pressing Go also opens the group
        /// view.
        /// </summary>
        private void dgViewDetailsMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            itemsCount = 0;
            // Passing a null sender unchecks every action checkbox and disables its button before
            // the view changes.
            EnableDisableAction(null, null);

            // With Shift held, every item of every info group of the selected value is shown,
            // grouped by a header string that is written into each item's Tag.
            if ((System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Shift) == System.Windows.Input.ModifierKeys.Shift)
            {
                if (dgViewDetails.SelectedItem == null) return;
                ItemToShow selected = dgViewDetails.SelectedItem as ItemToShow;

                if (selected == null)
                {
                    return;
                }

                DataValueInfoHighBase selectedInfoHighBase = selected.data as DataValueInfoHighBase;
                if (selectedInfoHighBase == null)
                {
                    return;
                }

                CreateNewColumns(columnType, columnNameValue, columnValue);

                List<DataValueExtBase> dataSort = new List<DataValueExtBase>();
                foreach (InfoGroup group in selectedInfoHighBase.InfoGroups.GetAll())
                {
                    foreach (var item in group.ItemsAllBase)
                    {
                        // This overwrites the item's Tag. Example: a group named "Basic" with 4
                        // items gives "GroupName: Basic (Items = 4)".
                        item.Tag = "GroupName: " + group.Name + " (Items = " + group.Items.Count + ")";
                        dataSort.Add(item);
                    }
                }

                ListCollectionView CollectionView = new ListCollectionView(dataSort);
                CollectionView.GroupDescriptions.Add(new PropertyGroupDescription("Tag"));

                // The grid now shows a grouped view instead of dataToShow, and Select is disabled
                // because these rows are not ItemToShow.
                dgViewDetails.ItemsSource = null;
                dgViewDetails.ItemsSource = CollectionView;
                this.bSelect.IsEnabled = false;
            }
            else
            {
                if (dgViewDetails.SelectedItem == null) return;

                ItemToShow selected = dgViewDetails.SelectedItem as ItemToShow;

                if (selected == null)
                {
                    return;
                }

                // Info values are navigated into, while other values are opened in a viewer or
                // listed as raw values.
                DataValueInfoHighBase dataValueInfo = selected.data as DataValueInfoHighBase;
                if (dataValueInfo != null)
                {
                    DataNodeBase node = dataValueInfo.Tag as DataNodeBase;

                    if (node == null)
                    {
                        return;
                    }

                    if (node.Type == MinLevel)
                    {
                        return;
                    }

                    // With the hidden levels, opening a patient follows the first child at each
                    // level until it reaches a measure. Example: patient, then visit, then
                    // measure, so the measure's children are shown.
                    if (HideVisitAndMeasureLevels)
                    {
                        if (node.Value.DataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoPatient)
                        {
                            DataNodeBase nodeOld = node;
                            // If a level has no children, indexing [0] throws. The user is warned
                            // and the patient's parent is shown instead.
                            try
                            {
                                while (node.Value.DataType != UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoMeasure)
                                    node = node.GetChildren()[0];
                            }
                            catch
                            {
                                MessageBox.Show("Tento záznam je poškozený!", "!!! Chyba !!!");
                                node = nodeOld.Parent;
                            }
                        }
                    }
                    ShowNode(node);
                }
                else
                {
                    DataValueExtBase data = selected.data;
                    if (data == null)
                    {
                        return;
                    }

                    // A true result means the value was shown by a viewer, so the grid is left
                    // unchanged.
                    if (ViewerDataBase.View(data, false))
                    {
                        return;
                    }

                    // The rows go to a list of their own that becomes the ItemsSource; the grid
                    // takes no direct Items while an ItemsSource is set.
                    List<object> rows = new List<object>();
                    switch (data.DataType)
                    {
                        // Values that fail to convert are shown as an error text row, so the row
                        // count matches ValueCount.
                        case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.ValueList:
                            string ValueTemp = null;
                            for (int i = 0; i < ((DataValueListBase)data).ValueCount; i++)
                            {
                                if (((DataValueListBase)data).ValueToString(i, out ValueTemp, UniversalDataV4.Convert.DataConvert.EnumStringFormat.ToGui))
                                {
                                    rows.Add(ValueTemp);
                                }
                                else
                                {
                                    rows.Add("!!! Chybna hodnota !!!");
                                }
                            }
                            break;

                        case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.ValueItemTimeAlways:
                        case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.ValueItemTimeFirst:
                        case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.ValueItemTimeLast:
                            DataValueItemsAnyValueBase dataValueItemsAnyValueBase = (DataValueItemsAnyValueBase)data;
                            ItemAnyValueBase itemAnyValueBase = null;
                            // Items that ValueToBase cannot read are dropped, unlike the ValueList
                            // case.
                            for (int i = 0; i < dataValueItemsAnyValueBase.ValueCount; i++)
                                if (dataValueItemsAnyValueBase.ValueToBase(i, out itemAnyValueBase))
                                {
                                    rows.Add(itemAnyValueBase);
                                }
                            break;

                        case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.ValueItemTimeSpan:
                            DataValueItemsAnyValueBase dataValueSpan = (DataValueItemsAnyValueBase)data;
                            ItemAnyValueBase itemValueBase = null;
                            for (int i = 0; i < dataValueSpan.ValueCount; i++)
                                if (dataValueSpan.ValueToBase(i, out itemValueBase))
                                {
                                    rows.Add(itemValueBase);
                                }
                            break;
                    }
                    // When nothing could be listed, the previous view stays. The column binding
                    // has no path, so it binds to each row object itself: strings show as they are
                    // and other objects through their ToString.
                    if (rows.Count > 0)
                    {
                        CreateNewColumns(new DataGridTextColumn { Header = " Hodnota ", Width = new DataGridLength(1, DataGridLengthUnitType.Star), Binding = new Binding() });
                        dgViewDetails.ItemsSource = rows;
                        this.bSelect.IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// A column object can belong to only one grid at a time, so the reused fields are only
        /// added back after Clear.
        /// </summary>
        private void CreateNewColumns(params DataGridColumn[] colums)
        {
            itemsCount = 0;
            dgViewDetails.Columns.Clear();
            foreach (DataGridColumn column in colums)
                dgViewDetails.Columns.Add(column);
        }

        /// <summary>
        /// With a null sender every action checkbox ends up unchecked and every action button
        /// disabled. With a checkbox sender only that checkbox can stay checked, so the three
        /// actions are mutually exclusive.
        /// </summary>
        private void EnableDisableAction(object sender, RoutedEventArgs e)
        {
            string nameCheckedItem = null;
            bool isChecked = false;

            if (sender != null)
            {
                nameCheckedItem = (sender as CheckBox).Name;
                isChecked = (sender as CheckBox).IsChecked.Value;

            }

            // Create is offered only while patients are listed or the list is empty.
            cbCreateEnable.IsEnabled = actualDataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemPatient ||  actualDataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.Undefined;
            cbCreateEnable.IsChecked = bCreate.IsEnabled = (nameCheckedItem == "cbCreateEnable") && isChecked && (actualDataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemPatient || actualDataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.Undefined);

            // Edit is offered only for patient or device lists.
            cbEditEnable.IsEnabled = (actualDataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemPatient || actualDataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemDevice);
            cbEditEnable.IsChecked = bEdit.IsEnabled = (nameCheckedItem == "cbEditEnable") && isChecked && ((actualDataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemPatient || actualDataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemDevice));

            // Remove is allowed for any type, as long as its own checkbox was the one just
            // checked.
            cbRemoveEnable.IsChecked = bRemove.IsEnabled = (nameCheckedItem == "cbRemoveEnable") && isChecked;
        }

        /// <summary>
        /// Going down with the hidden levels jumps from a patient straight to a measure, so going
        /// back from a measure climbs to the parent-less top of the tree. In every other case it
        /// moves up one level, and a node with no parent is shown again unchanged.
        /// </summary>
        private void bBackClick(object sender, RoutedEventArgs e)
        {
            if (actualNode == null)
                return;

            if (HideVisitAndMeasureLevels && actualNode.Value.DataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoMeasure)
            {
                while (actualNode.Parent != null)
                {
                    actualNode = actualNode.Parent;
                }
            }
            else
                if (actualNode.Parent != null)
                {
                    actualNode = actualNode.Parent;
                }

            ShowNode(actualNode);
        }

        /// <summary>
        /// Requires exactly one selected row, then reuses the double-click handling.
        /// </summary>
        private void bGoClick(object sender, RoutedEventArgs e)
        {
            if (dgViewDetails.SelectedItems.Count != 1)
            {
                MessageBox.Show("Před touto akci je potřeba označit nějakou položku!", "Chyba vyberu");
                return;
            }
            else
                dgViewDetailsMouseDoubleClick(null, null);
        }

        /// <summary>
        /// Acts on the type of the current node's value. At the root it builds a patient with the
        /// basic items and the doctor list and shows it in the grid. At a patient or visit it only
        /// adds a child node.
        /// </summary>
        private void bCreateClick(object sender, RoutedEventArgs e)
        {
            switch (actualNode.Value.DataType)
            {
                case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemRoot:
                    {
                        DataValueInfoPatient dataInfoPatient = new DataValueInfoPatient("Patient");
                        dataInfoPatient.DateTime = DateTime.Now;

                        InfoGroup infoBasic = dataInfoPatient.InfoGroups.Add(Patient.InfoGroups.Basic);
                        infoBasic.Items.Add<DataValuePrimitiveString>(Patient.InfoGroups.BasicItems.NameFirst);
                        infoBasic.Items.Add<DataValuePrimitiveString>(Patient.InfoGroups.BasicItems.NameLast);
                        infoBasic.Items.Add<DataValuePrimitiveString>(Patient.InfoGroups.BasicItems.Ident);
                        infoBasic.Items.Add<DataValuePrimitiveString>(Patient.InfoGroups.BasicItems.Note);
                        InfoGroup infoDoctor = dataInfoPatient.InfoGroups.Add(Patient.InfoGroups.Doctor);
                        infoDoctor.Items.Add(new DataValueListString(Patient.InfoGroups.DoctorItems.Names, new string[] { DoctorActual }));

                        // With the hidden levels, the patient gets a visit and a measure right
                        // away, so double-clicking the patient can descend to a measure.
                        DataNodeBase nodePatient = actualNode.AddChild(dataInfoPatient);
                        if (HideVisitAndMeasureLevels)
                        {
                            DataNodeBase nodeVisit = nodePatient.AddChild(new DataValueInfoVisit("Visit"));
                            DataNodeBase nodeMeasure = nodeVisit.AddChild(new DataValueInfoMeasure("Measure"));
                        }
                        dataInfoPatient.Tag = nodePatient;

                        // The new row is put first and remembered, so the sort or reload that
                        // follows selects it.
                        itemToShowSelected = new ItemToShow() { data = dataInfoPatient };
                        dataToShow.Insert(0, itemToShowSelected);

                        // When the new patient is the only row, the list was empty and had only
                        // the base columns, so the root is reloaded to get the patient columns.
                        // Otherwise sorting by name places the new row.
                        if (dataToShow.Count == 1)
                            ShowNode(DataNodeRoot);
                        else
                            SortItemToShow("Name");
                    }
                    break;

                case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemPatient:
                    {
                        actualNode.AddChild(new DataValueInfoVisit("Visit"));
                    }
                    break;

                case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.InfoItemVisit:
                    {
                        actualNode.AddChild(new DataValueInfoMeasure("Measure"));
                    }
                    break;
            }

            // Unchecked after each creation.
            cbCreateEnable.IsChecked = false;
        }

        /// <summary>
        /// Edits the info groups of one selected patient or device in a modal Windows Forms dialog,
        /// then renames the value from the edited fields, updates the node and re-sorts.
        /// </summary>
        private void bEditClick(object sender, RoutedEventArgs e)
        {
            if (dgViewDetails.SelectedItems.Count != 1)
            {
                MessageBox.Show("Zobrazit podrobnosti / editovat lze pouze jednu polozku", "Chyba vyberu");
                return;
            }

            itemToShowSelected = dgViewDetails.SelectedItem as ItemToShow;

            if (itemToShowSelected == null)
            {
                return;
            }

            DataValueExtBase value = itemToShowSelected.data;
            DataNodeBase dataNode = (DataNodeBase)value.Tag;

            if (!dataNode.Value.IsInfoItem)
            {
                MessageBox.Show("Zobrazit podrobnosti / editovat lze pouze polozku obsahujici informace", "Chyba vyberu");
                return;
            }
            DataValueInfoHighBase dataValueInfo = (DataValueInfoHighBase)dataNode.Value;

            InfoGroup infoGroup = null;
            // GetOrCreate makes sure the expected basic items exist, so the dialog always shows
            // these fields. Node types other than patient and device leave without editing.
            switch (dataNode.Type)
            {
                case DataNodeBase.EnumType.Patient:
                    infoGroup = dataValueInfo.InfoGroups.GetOrCreate(Patient.InfoGroups.Basic);
                    infoGroup.Items.GetOrCreate<DataValuePrimitiveString>(Patient.InfoGroups.BasicItems.NameFirst);
                    infoGroup.Items.GetOrCreate<DataValuePrimitiveString>(Patient.InfoGroups.BasicItems.NameLast);
                    infoGroup.Items.GetOrCreate<DataValuePrimitiveString>(Patient.InfoGroups.BasicItems.Ident);
                    infoGroup.Items.GetOrCreate<DataValuePrimitiveString>(Patient.InfoGroups.BasicItems.Note);
                    break;

                case DataNodeBase.EnumType.Device:
                    infoGroup = dataValueInfo.InfoGroups.GetOrCreate(Device.InfoGroups.Basic);
                    infoGroup.Items.GetOrCreate<DataValuePrimitiveString>(Device.InfoGroups.BasicItems.Note);
                    break;

                default:
                    return;
            }

           
            System.Windows.Forms.Form dlgItemsForm = new DlgItemsForm();
            dlgItemsForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            dlgItemsForm.Text = "Nastavení údajů pro : " + dataValueInfo.Name;
            (dlgItemsForm as DlgItemsForm).Infos = dataValueInfo.InfoGroups;
            dlgItemsForm.ShowDialog();
            // ShowDialog blocks until the form closes, so the values below are read after editing.
            dlgItemsForm.Dispose();


            switch (dataNode.Type)
            {
                case DataNodeBase.EnumType.Patient:
                    InfoGroup infoPatientGroup = dataValueInfo.InfoGroups.Get(Patient.InfoGroups.Basic);
                    // Patients are renamed as first name, space, last name, both taken from the
                    // basic group.
                    dataValueInfo.Name = Opravy.GetNameFirst(infoPatientGroup) + " " + Opravy.GetNameLast(infoPatientGroup);
                    break;

                case DataNodeBase.EnumType.Visit:
                    InfoGroup infoVisitGroup = dataValueInfo.InfoGroups.Get(Visit.InfoGroups.Basic);
                    dataValueInfo.Name = infoVisitGroup.Items.Get<DataValuePrimitiveString>(Visit.InfoGroups.BasicItems.Name).Value;
                    break;

                case DataNodeBase.EnumType.Measure:
                    InfoGroup infoMeasureGroup = dataValueInfo.InfoGroups.Get(ConstantItems.Measure.InfoGroups.Basic);
                    dataValueInfo.Name = infoMeasureGroup.Items.Get<DataValuePrimitiveString>(ConstantItems.Measure.InfoGroups.BasicItems.Name).Value;
                    break;
            }

            // Saves the node's changes and raises a property change on the row, so the grid
            // redraws the new name before re-sorting.
            dataNode.Update();
            if (itemToShowSelected != null)
                itemToShowSelected.OnPropertyChanged();

            SortItemToShow("Name");
            cbEditEnable.IsChecked = false;
        }

        /// <summary>
        /// After confirmation, removes the selected row from the grid and removes its node from the
        /// current node's children.
        /// </summary>
        private void bRemoveClick(object sender, RoutedEventArgs e)
        {
            if (dgViewDetails.SelectedItems.Count != 1 || !(dgViewDetails.SelectedItem is ItemToShow))
            {
                MessageBox.Show("Není označena / vybrána žádná položka!", "!!! Chyba vyberu !!!");
                return;
            }

            if (MessageBox.Show("Opravdu chcete vymazat oznacene zaznamy", "Vymazani zaznamu", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                return;

            ItemToShow itemToShow = (ItemToShow)dgViewDetails.SelectedItem;
            dataToShow.Remove(itemToShow);
            DataValueExtBase value = itemToShow.data;
            actualNode.RemoveChild((DataNodeBase)value.Tag);

            cbRemoveEnable.IsChecked = false;
        }

        /// <summary>
        /// Builds one result per selected row: the row's value and node, plus a path of ancestor
        /// entries from the nearest parent upward. Failures while adding a path step are skipped.
        /// </summary>
        private void bSelectClick(object sender, RoutedEventArgs e)
        {
            if (dgViewDetails.SelectedItems.Count == 0)
            {
                MessageBox.Show("Pred stiskem OK musi byt vybrana nejaka polozka!", "Chyba vyberu");
                return;
            }

            List<StorageDataValueInfo> selected = new List<StorageDataValueInfo>();

            // Casting each row to ItemToShow depends on Select being disabled in the Shift and
            // raw-value views, whose rows are of other types.
            foreach (ItemToShow item in dgViewDetails.SelectedItems)
            {
                DataValueExtBase value = item.data;
                DataNodeBase dataNode = (DataNodeBase)value.Tag;

                StorageDataValueInfo storageDataValueInfo = new StorageDataValueInfo(dataNode.Value, dataNode);
                DataNodeBase nodePath = dataNode;
                while (nodePath.Parent != null)
                {
                    try
                    {
                        nodePath = nodePath.Parent;
                        storageDataValueInfo.AddPath(new StorageDataValue(nodePath.Value, nodePath));
                    }
                    catch
                    {
                    }
                }
                // Drops the final path entry, so a node two levels below the root keeps one entry.
                if (storageDataValueInfo.path.Count > 0)
                    storageDataValueInfo.path.RemoveAt(storageDataValueInfo.path.Count - 1);

                selected.Add(storageDataValueInfo);
            }

            DataNodeSelected = selected.ToArray();
            // Setting DialogResult closes a window shown with ShowDialog and reports true to the
            // caller.
            DialogResult = true;
        }

        /// <summary>
        /// Lists the current node again, applying or bypassing the device-name filters.
        /// </summary>
        private void ShowAllOnCheckChange(object sender, RoutedEventArgs e)
        {
            ShowAll = (bool)cbShowAll.IsChecked;
            ShowNode(actualNode);
        }

        /// <summary>
        /// Only the integer parts are compared, so a size of 14.4 against a stored 14 is not saved.
        /// </summary>
        private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ((int)dgViewDetails.FontSize != (int)setupGlobal.Items.fontSize)
            {
                setupGlobal.Items.fontSize = dgViewDetails.FontSize;
                setupGlobal.Save();
            }
        }

        /// <summary>
        /// Steps down by 2 after truncating. It works only above 10, so 12 goes to 10 and 11 goes
        /// to 9.
        /// </summary>
        private void bFontMinus_Click(object sender, RoutedEventArgs e)
        {
            if (dgViewDetails.FontSize > 10)
                dgViewDetails.FontSize = (int)dgViewDetails.FontSize - 2;
        }

        /// <summary>
        /// Steps up by 2 after truncating. It works only below 50, so 49 goes to 51.
        /// </summary>
        private void bFontPlus_Click(object sender, RoutedEventArgs e)
        {
            if (dgViewDetails.FontSize < 50)
                dgViewDetails.FontSize = (int)dgViewDetails.FontSize + 2;
        }

    }
}

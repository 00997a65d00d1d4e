/*
 * Shows the children of DataNodeRoot as a WPF tree in a modal grid dialog whose title holds Text
 * and an item count. NodeToTree at depth 2 loads a node's info groups and adds its child nodes as
 * bare depth-1 items. Expanding an item makes ExtOnBeforeExpand run NodeToTree again on each
 * info-item child, so contents load one level ahead of what is visible and the count grows.
 * Double-clicking passes the selected node value or info-group value to ViewerDataBase.View.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using UniversalDataV4.Node;
using UniversalDataV4.Viewers;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.InfGroups;
using XUtils.DialogsSimple;


namespace UniversalStorageV4.Viewer
{
    /// <summary>
    /// Přehled obsahu datového uzlu ve stromové struktuře
    /// </summary>
    public class ViewerTree
    {
        /// <summary>
        /// Prohlížen strtuktura datového uzlu
        /// </summary>
        public void ShowStructure()
        {
            // The dialog and tree live in fields because the event handlers use them while the
            // modal dialog runs.
            dlgSimpleGrid = new DlgSimpleGrid();
            treeView = new TreeView
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
            };
            dlgSimpleGrid.GridMain.Children.Add(treeView);
            treeView.MouseDoubleClick += OnDoubleClick;
            // AddHandler catches Expanded as it bubbles up from nested items, so one handler
            // serves every level.
            treeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.ExtOnBeforeExpand));

            // The count restarts on each call and grows only when NodeToTree loads an item's
            // contents, not for bare depth-1 items.
            itemsCount = 0;
            foreach (DataNodeBase child in DataNodeRoot.GetChildren())
                NodeToTree(null, child);
            dlgSimpleGrid.Title = (!string.IsNullOrEmpty(Text) ? Text : "") + $" Items [{itemsCount}]";
            
            // ShowDialog blocks until the window closes, so the handlers are removed only
            // afterwards; a new delegate still matches because delegates compare by target and
            // method.
            dlgSimpleGrid.ShowDialog();
            treeView.MouseDoubleClick -= OnDoubleClick;
            treeView.RemoveHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.ExtOnBeforeExpand));
            return;
        }  // ShowStructure

        /// <summary>
        /// Text v názvu okna
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Datový uzel, který chci zkoumat
        /// </summary>
        public DataNodeBase DataNodeRoot { get; set; }

        #region Supoort methods

        /// <summary>
        /// Tag that marks an item as a data node; expanded turns true once its children's contents
        /// are loaded, and the expand handler skips items with other tags.
        /// </summary>
        public class TreeViewMyItem
        {
            public DataNodeBase dataNodeBase = null;
            public bool expanded = false;
        }


        /// <summary>
        /// Načítání dat pro tree.
        /// </summary>
        /// <param name="treeNodeBase"></param>
        /// <param name="dataNodeMain"></param>
        private void NodeToTree(TreeViewItem treeNodeBase, DataNodeBase dataNodeMain, int zanoreni = 2)
        {
            TreeViewItem viewItem = null;
            // A non-null node gets a new item under the parent or the tree root; a null node means
            // ExtOnBeforeExpand is refilling treeNodeBase itself.
            if (dataNodeMain != null)
            {
                viewItem = ViewerDataStructure.ValueToTree(
                    dataNodeMain.Value,
                    new TreeViewMyItem
                    {
                        dataNodeBase = dataNodeMain,
                        expanded = false
                    }
                    );

                string info = dataNodeMain.Info;
                if (!string.IsNullOrWhiteSpace(info))
                    viewItem.Header += " [" + info + "]";
                if (treeNodeBase == null)
                    treeView.Items.Add(viewItem);
                else
                    treeNodeBase.Items.Add(viewItem);
            }
            else
                viewItem = treeNodeBase;
            // Depth 1 stops after adding the bare item, so a child shows no contents until its
            // parent is expanded.
            if (zanoreni <= 1)
                return;
            TreeViewMyItem treeViewMyItem = (TreeViewMyItem)viewItem.Tag;
            if (treeViewMyItem.expanded)
                return;
            // Example: root child A holds info items B and C; ShowStructure counts A as 1, and
            // expanding A refills B and C, giving 3.
            this.itemsCount++;
            // Only info items get info groups and child nodes; the cast expects IsInfoItem to mean
            // a DataValueInfoHighBase value.
            if (treeViewMyItem.dataNodeBase.Value.IsInfoItem)
            {
                DataValueInfoHighBase dataValueInfoHighBase = (DataValueInfoHighBase)treeViewMyItem.dataNodeBase.Value;
                if (dataValueInfoHighBase.IsInfoGroups)
                {
                    TreeViewItem treeViewItem = new TreeViewItem() { Header = "InfoGroups" };
                    viewItem.Items.Add(treeViewItem);
                    foreach (InfoGroup infoGroup in dataValueInfoHighBase.InfoGroups.GetAll())
                    {
                        var IiIgItemInfoGroup = new TreeViewItem() { Header = infoGroup.ToString(), Tag = infoGroup };
                        treeViewItem.Items.Add(IiIgItemInfoGroup);
                        foreach (DataValueExtBase dataValueExtBase in infoGroup.ItemsAllBase)
                            IiIgItemInfoGroup.Items.Add(ViewerDataStructure.ValueToTree(dataValueExtBase, dataValueExtBase));
                    }
                }
                DataNodeBase[] children = treeViewMyItem.dataNodeBase.GetChildren();
                foreach (DataNodeBase childNode in children)
                {
                    // A child that throws is replaced by a placeholder item, so the remaining
                    // children are still added.
                    try { NodeToTree(viewItem, childNode, zanoreni - 1); }
                    catch { viewItem.Items.Add(new TreeViewItem() { Header = "!!! Chybny uzel !!!" }); }
                }
            }
            // No caller passes depth 3; the expand handler marks the expanded item loaded after
            // filling its children, and at depth 2 the flag stays false so that handler can fill
            // this item's children when it is expanded.
            if (zanoreni == 3)
                treeViewMyItem.expanded = true;
        }  // NodeToTree

        private void ExtOnBeforeExpand(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = e.OriginalSource as TreeViewItem;
            if (item.Tag == null || item.Tag.GetType() != typeof(TreeViewMyItem))
                return;
            if (((TreeViewMyItem)item.Tag).expanded)
                return;
            if (item.Items.Count == 0)
                return;
            foreach (TreeViewItem tvChild in item.Items)
            {
                if (tvChild == null || tvChild.Tag == null || tvChild.Tag.GetType() != typeof(TreeViewMyItem))
                    continue;
                // Info-item children are cleared and refilled at depth 2, loading their info
                // groups and their own children as bare items.
                if (((TreeViewMyItem)tvChild.Tag).dataNodeBase.Value.IsInfoItem)
                {
                    // With info groups
                    itemsCount -= tvChild.Items.Count;
                    tvChild.Items.Clear();
                    NodeToTree(tvChild, null, 2);
                }
            }
            ((TreeViewMyItem)item.Tag).expanded = true;
            // The title is rebuilt because the refills changed itemsCount.
            dlgSimpleGrid.Title = (!string.IsNullOrEmpty(Text) ? Text : "") + $" Items [{itemsCount}]";
        }  // ExtOnBeforeExpand


        /// <summary>
        /// Double click - prací pohlcení click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDoubleClick(object sender, EventArgs e)
        {
            TreeView treeView = (TreeView)sender;
            TreeViewItem itemSelected = (TreeViewItem)treeView.SelectedItem;
            if (itemSelected == null || itemSelected.Tag == null)
                return;

            // Data-node items show their node's value; other tagged items, such as info-group
            // values, are cast to DataValueExtBase. View's result is ignored.
            if (itemSelected.Tag.GetType() == typeof(TreeViewMyItem))
            {
                if (!ViewerDataBase.View((itemSelected.Tag as TreeViewMyItem).dataNodeBase.Value))
                {   // Specifická hodnota nepodporuje standardní view
                }
            }
            else if (itemSelected.Tag.GetType() != typeof(DataValueExtBase))
            {
                if (!ViewerDataBase.View((DataValueExtBase)itemSelected.Tag))
                {   // Specifická hodnota nepodporuje standardní view
                }
            }
        }  // OnDoubleClick

        /// <summary>
        /// Set by ShowStructure and read by the handlers while the dialog is open.
        /// </summary>
        private DlgSimpleGrid dlgSimpleGrid = null;
        private TreeView treeView = null;
        private int itemsCount = 0;

        #endregion
    }
}

/*
 * Shows a modal dialog with a WPF tree of data values for inspection. Show creates the dialog and
 * tree, then walks the values recursively; info items expand into their info groups and child
 * values. Each value gets one node, with optional comment and value subnodes, and the title shows
 * the item count. The dialog, tree and counter are static and replaced on every Show, so the
 * helpers rely on state set by the current Show call. Double-clicking a node whose Tag holds an
 * object passes that object to ViewerDataBase.View.
 */
using System;
using UniversalDataV4.ValuesItems;
using UniversalDataV4.Convert;

namespace UniversalDataV4.Viewers
{
  public static class ViewerDataStructure
  {
    static XUtils.DialogsSimple.DlgSimpleGrid dlgSimpleGrid = null;
    static System.Windows.Controls.TreeView treeView = null;

    /// <summary>
    /// Counts the values and comments added during one Show; Show resets it at the start.
    /// </summary>
    static int itemsCount =0;

    public static void Show(string headerText, params UniversalDataV4.Values.DataValueExtBase[] values)
    {
      dlgSimpleGrid = new XUtils.DialogsSimple.DlgSimpleGrid();

      treeView = new System.Windows.Controls.TreeView();
      treeView.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
      treeView.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
      dlgSimpleGrid.GridMain.Children.Add(treeView);

      treeView.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(OnDoubleClick);

      itemsCount = 0;

      ValuesToTree(null, values);

      // For example, header "Run" with two values carrying three comments in total gives "Run /
      // Items [5]"; an empty or blank header becomes "---".
      dlgSimpleGrid.Title = (!string.IsNullOrWhiteSpace(headerText) ? headerText : "---") +" / Items [" + itemsCount +"]";
      dlgSimpleGrid.ShowDialog();



      // ShowDialog blocks until the dialog closes, so the handler is detached only afterwards. A
      // new delegate instance still removes it because delegates compare by target and method.
      treeView.MouseDoubleClick -= new System.Windows.Input.MouseButtonEventHandler(OnDoubleClick);
    }

    static void ValuesToTree(System.Windows.Controls.TreeViewItem treeNodeBase, params UniversalDataV4.Values.DataValueExtBase[] values)
    {
      foreach (var item in values)
      {
        itemsCount++;

        var treeNode = ValueToTree(item, item);
        if (treeNodeBase == null)
        {
          treeView.Items.Add(treeNode);
        }
        else
        {
          treeNodeBase.Items.Add(treeNode);
        }

        if (item.IsInfoItem)
        {
          // Hard casts: any value with the Inf bit must be a DataValueInfoHighBase, and also a
          // DataValueHighBase for its child list, or an InvalidCastException ends the walk.
          var valueInfoBase = (UniversalDataV4.ValuesInfos.DataValueInfoHighBase)item;

          if (valueInfoBase.IsInfoGroups)
          {
            System.Windows.Controls.TreeViewItem treeViewItemItems = new System.Windows.Controls.TreeViewItem();
            treeViewItemItems.Header = "InfoGroups";
            treeNode.Items.Add(treeViewItemItems);

            foreach (var infoGroup in valueInfoBase.InfoGroups.GetAll())
            {
              System.Windows.Controls.TreeViewItem treeViewItemGInfoGroup = new System.Windows.Controls.TreeViewItem();
              treeViewItemGInfoGroup.Header = infoGroup.ToString();
              // The group itself becomes the Tag, so double-clicking its node opens the group in
              // the viewer.
              treeViewItemGInfoGroup.Tag = infoGroup;
              treeViewItemItems.Items.Add(treeViewItemGInfoGroup);

              ValuesToTree(treeViewItemGInfoGroup, infoGroup.Items.AllBase);
            }
          }

          // Child values go under the item's own node, after the InfoGroups branch.
          ValuesToTree(treeNode, ((UniversalDataV4.ValuesInfos.DataValueHighBase)item).ItemsAllBase);
        }
      }

    }


    /// <summary>
    /// Public, and it increments the shared item counter for each comment, so calling it outside
    /// Show adds to whatever count is left over.
    /// </summary>
    public static System.Windows.Controls.TreeViewItem ValueToTree(UniversalDataV4.Values.DataValueExtBase value, object tag)
    {
      System.Windows.Controls.TreeViewItem treeNodeMain = new System.Windows.Controls.TreeViewItem();

      // Uses the virtual ToString, so each value type controls its own node text; field types, for
      // example, show a placeholder for their elements.
      treeNodeMain.Header = value.ToString();
      treeNodeMain.Tag = tag;

      //Comments

      if (value.IsComments)
      {
        System.Windows.Controls.TreeViewItem treeNodeComments = new System.Windows.Controls.TreeViewItem();
        treeNodeComments.Header = "Comments";
        treeNodeMain.Items.Add(treeNodeComments);

        foreach (Comments.CommentItem comment in value.Comments.Comments)
        {
          itemsCount++;
          // Comments are added as plain strings, not TreeViewItems, so selecting one makes
          // SelectedItem a string that double-click ignores.
          treeNodeComments.Items.Add(comment.ToString());
        }
      }

      ValueToTreeSpecial(treeNodeMain, value);

      return treeNodeMain;
    }



    static void ValueToTreeSpecial(System.Windows.Controls.TreeViewItem treeNodeBase, UniversalDataV4.Values.DataValueExtBase value)
    {
      // Only the data-type bits pick the layout; types not listed here get no Values node.
      switch (value.DataValueType& UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.DataTypeMask)
      {
        case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.Lst:
          {
            var treeNodeValue = new System.Windows.Controls.TreeViewItem();
            treeNodeValue.Header = "Values";

            var valueList = (UniversalDataV4.Values.DataValueListBase)value;

            int count = valueList.ValueCount;

            for (int indexValue = 0; indexValue < count; indexValue++)
            {
              // The value-type bits choose the formatter; Prc and Sgl are both read as a
              // DataValueListSingle.
              switch (valueList.DataValueType& UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.ValueTypeMask)
              {
                case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.Prc:
                case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.Sgl:
                  // The en-US number format fixes the decimal separator to a point, so 2.5 shows
                  // as "2.5" in any user culture.
                  treeNodeValue.Items.Add(((UniversalDataV4.Values.DataValueListSingle)valueList).Values[indexValue].ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat));
                  break;
                case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.Dbl:
                  treeNodeValue.Items.Add(((UniversalDataV4.Values.DataValueListDouble)valueList).Values[indexValue].ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat));
                  break;
                default:

                  string valueStr = string.Empty;
                  valueList.ValueToString(indexValue, out valueStr, UniversalDataV4.Convert.DataConvert.EnumStringFormat.Info);
                  treeNodeValue.Items.Add(valueStr);
                  break;
              }
            }

            treeNodeBase.Items.Add(treeNodeValue);

          }
          break;
        case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.ItmsTmsPrm:
        case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.ItmsTmsPnt2D:
        case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.ItmsTmsPnt3D:
          {
            var treeNodeValue = new System.Windows.Controls.TreeViewItem();
            treeNodeValue.Header = "Values";

            var valueItems = (UniversalDataV4.ValuesItems.DataValueItemsTimeSpanValueBase)value;

            foreach (UniversalDataV4.ValuesItems.ItemTimeSpanValueBase item in valueItems.ValuesBase)
            {
              // Time-span items show their full output, while the number items below show only
              // their values.
              treeNodeValue.Items.Add(item.ToString(UniversalDataV4.Convert.DataConvert.EnumOutType.Full,
                                                    UniversalDataV4.Convert.DataConvert.EnumStringFormat.Info));
            }

            treeNodeBase.Items.Add(treeNodeValue);
          }
          break;
        case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.ItmsNumPrm:
        case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.ItmsNumPnt3D:
          {
            var treeNodeValue = new System.Windows.Controls.TreeViewItem();
            treeNodeValue.Header = "Values";

            var valueItems = (UniversalDataV4.ValuesItems.DataValueItemsNumberValueBase)value;

            foreach (UniversalDataV4.ValuesItems.ItemNumberValueBase item in valueItems.ValuesBase)
            {
              treeNodeValue.Items.Add(item.ToString(UniversalDataV4.Convert.DataConvert.EnumOutType.Values,
                                                   UniversalDataV4.Convert.DataConvert.EnumStringFormat.Info));
            }

            treeNodeBase.Items.Add(treeNodeValue);
          }
          break;
      }
    }


    static void OnDoubleClick(object sender, EventArgs e)
    {
      System.Windows.Controls.TreeView tree = (System.Windows.Controls.TreeView)sender;
      System.Windows.Controls.TreeViewItem treeViewItem = tree.SelectedItem as System.Windows.Controls.TreeViewItem;

      // Nodes without a Tag, such as the Values, Comments and InfoGroups headers, and plain string
      // entries do nothing on double-click.
      if (treeViewItem == null || treeViewItem.Tag == null)
      {}
      else
      {
        if(!ViewerDataBase.View(treeViewItem.Tag, false))
        {
          
        }
      }

    }
    
  }
}

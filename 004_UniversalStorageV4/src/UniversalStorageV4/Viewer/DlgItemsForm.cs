/*
 * A dialog that lets the user edit the string-typed items of a set of info groups in a
 * PropertyGrid. The caller assigns Infos, and optionally Name for the title, before showing it. On
 * load each string item becomes a CustomProperty grouped by its info group, and each one keeps a
 * link back to its source value. OK copies each edited string into that source value and closes
 * with OK, while Cancel closes without writing anything.
 */
using System;
using System.Windows.Forms;

using SreeSharp;

using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.InfGroups;

using UniversalDataV4.Constants;

namespace UniversalStorageV4.Viewer
{
  public partial class DlgItemsForm : Form
  {
    private CustomClass myProperties = new CustomClass();
    private string namev = string.Empty;
    /// <summary>
    /// Must be set through Infos before the form loads, because Load iterates it without a null
    /// check.
    /// </summary>
    private InfoGroups infoGroups = null;

    public DlgItemsForm()
    {
      InitializeComponent();
    }

    private void DlgItemsForn_Load(object sender, EventArgs e)
    {
      propertyGridItems.PropertySort = PropertySort.Categorized;
      // The grid is bound before any properties are added, which is why Refresh runs at the end of
      // Load.
      propertyGridItems.SelectedObject = myProperties;

      foreach (InfoGroup infoGroupsVar in infoGroups.GetAll())
      {
        string gName = ConstantLanguage.ItemToString(infoGroupsVar.Name, true);

        foreach (DataValueExtBase valueBase in infoGroupsVar.ItemsAllBase)
        {
          // Only String-typed values are offered, so other types never reach the grid and OK
          // leaves them untouched.
          if (valueBase.DataType == ConstantTypes.EnumDataValueType.String)
          {
            string iName = ConstantLanguage.ItemToString(valueBase.Name, true);

            String valueStr;
            valueBase.ValueToString(null, out valueStr, UniversalDataV4.Convert.DataConvert.EnumStringFormat.TimeString);
            if (String.IsNullOrWhiteSpace(valueStr)) valueStr = "";   // Nifty way to check for empty/whitespace string at once

            // The category is the translated group name, so a categorized grid shows one section
            // per info group. dataValueExtBase keeps the source value for buttonOK_Click.
            myProperties.Add(new CustomProperty(iName, gName, valueStr, false, true) { dataValueExtBase = valueBase });
          }
        }
      }

      propertyGridItems.Refresh();
    }

    /// <summary>
    /// Write-only, and it hides the inherited Name: through a DlgItemsForm reference it sets the
    /// window caption, not the control name.
    /// </summary>
    public string Name
    {
      set
      {
        this.Text = value;
      }
    }

    public InfoGroups Infos
    {
      set { infoGroups = value; }
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      foreach (CustomPropertyBase valueCP in myProperties)
      {
        DataValueExtBase valueBase = valueCP.dataValueExtBase;

        // Write-back switches on DataValueType. Entries of any other type fall to default and are
        // skipped.
        switch (valueBase.DataValueType)
        {
          case UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.String:
            // A failed cast or assignment is swallowed, so that source value keeps its old content
            // and the loop moves on.
            try
            {
              ((DataValuePrimitiveString)valueBase).Value = (string)valueCP.Value;
            }
            catch
            {
            }
            break;
          default:
            break;
        }
      }

      // Setting DialogResult closes the modal form and returns OK to the caller of ShowDialog.
      DialogResult = DialogResult.OK;
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }
  }
}

/*
 * A front end for the ViewerDetailsWPF dialog: the caller sets the public properties, then calls
 * Browse to look through the data tree or SelectItems to pick nodes. Each of those calls runs
 * Create, which builds a new dialog and applies defaults: levels Patient down to Device, hidden
 * visit and measure levels, and no device name. Caller settings that are not empty then override
 * those defaults. The entry point adjusts the header, selection level and minimum level and shows
 * the dialog modally. SelectItems hands back the chosen items only when the dialog returns true.
 */
using System;
using System.Linq;

using System.Windows.Forms;

using UniversalDataV4;
using UniversalDataV4.Node;
using UniversalDataV4.Constants;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;
using System.Windows.Media;

namespace UniversalStorageV4.Viewer 
{
  public class ViewerDetails 
  {
    // ------------------------
    // Parameters received from user:
    // ------------------------

    public DataNodeBase DataNodeRoot { get; set; }

    // Node levels editing
    public DataNodeBase.EnumType MaxLevel { get; set; }
    /// <summary>
    /// For MinLevel and MaxLevel, None keeps the default set in Create.
    /// </summary>
    public DataNodeBase.EnumType MinLevel { get; set; }

    public string DeviceName { get; set; }
    /// <summary>
    /// Passed on only when it is non-null and holds at least one name.
    /// </summary>
    public string[] DeviceNames { get; set; }
    public bool HideVisitAndMeasureLevels { get; set; }

    /// <summary>
    /// Passed on only when it is not null or blank; otherwise the dialog keeps its own value.
    /// </summary>
    public string DoctorActual { get; set; }

    public string ProfileName { get; set; }

    // OWNER
    public System.Windows.Window Owner { get; set; }

    /// <summary>
    /// Write-only. The color is kept for dialogs created later and is also pushed to the current
    /// dialog if one exists.
    /// </summary>
    public System.Windows.Media.Color ColorForSelection
    {
      set
      {
        colorForSelection = value;
        if (dlgViewer != null)
        {
          dlgViewer.SetColorForSelection(value);
        }
      }
    }

    // ------------------------
    // Practical Private items
    // ------------------------
    private Viewer.ViewerDetailsWPF dlgViewer = null;

    // ------------------------
    // Parameters for viewer:
    // ------------------------

    public XUtils.Setup.SetupWrapper<SetupGlobal> setupGlobal = null;

    private System.Windows.Media.Color colorForSelection = System.Windows.Media.Colors.LightGreen;

    // ------------------------
    // Constructor
    // ------------------------

    public ViewerDetails ()
    {
    }

    // --- Create viewer & construct ---
    private void Create()
    {
      // A new dialog is built on every call, so only these stored settings carry over from an
      // earlier call.
      dlgViewer = new Viewer.ViewerDetailsWPF();

      dlgViewer.setupGlobal = this.setupGlobal;

      dlgViewer.DataNodeRoot = this.DataNodeRoot;
      dlgViewer.MaxLevel = DataNodeBase.EnumType.Patient;
      dlgViewer.MinLevel= DataNodeBase.EnumType.Device;
      dlgViewer.HideVisitAndMeasureLevels = true;
      dlgViewer.DeviceName = string.Empty;

      dlgViewer.SetColorForSelection(colorForSelection);

      // Caller values replace the defaults above only when they are set. For example, MinLevel
      // None keeps Device.
      if (MinLevel != DataNodeBase.EnumType.None) dlgViewer.MinLevel = MinLevel;
      if (MaxLevel != DataNodeBase.EnumType.None) dlgViewer.MaxLevel = MaxLevel;
      if (!string.IsNullOrWhiteSpace(DoctorActual)) dlgViewer.DoctorActual = this.DoctorActual;
      if (!string.IsNullOrWhiteSpace(DeviceName)) dlgViewer.DeviceName = DeviceName;
      if (DeviceNames != null && DeviceNames.Length != 0) dlgViewer.DeviceNames = DeviceNames;
    }

    // --- Browse viewer ---

    public bool Browse(string headerText)
    {
      Create();

      // The three checks all reject the empty string. A null or empty header falls back to the
      // default title, and the profile name is appended in both cases.
      if (headerText != null && headerText != string.Empty && headerText != "") dlgViewer.HeaderText = headerText + " [Profile: " + ProfileName + "] ";
      else dlgViewer.HeaderText = "Prohlizeni" + " [Profile: " + ProfileName + "] ";

      // Browsing selects nothing, and MinLevel None overrides the level Create chose.
      dlgViewer.SelectLevel = Constants.EnumSelectLevelType.None;
      dlgViewer.MinLevel = DataNodeBase.EnumType.None;

      bool? result = dlgViewer.ShowDialog();
      // ShowDialog returns a nullable bool, and only an explicit true counts as success.
      if (result == null || (bool)result == false) return false;

      return true;
    }

    // --- Select items in viewer ---
    public bool SelectItems(string headerText, Constants.EnumSelectLevelType selectedLevel, ref StorageDataValueInfo[] storageDataValueInfos)
    {
      Create();

      if (string.IsNullOrEmpty(headerText)) headerText = "Vyber polozky (polozek)";
      dlgViewer.HeaderText = headerText;

      bool selectMany=false;
      // Only PatientMany or DeviceMany turn on Extended (multi-row) selection; other Many flags
      // keep Single. For example, VisitMany alone gives Single.
      if ( (selectedLevel & Constants.EnumSelectLevelType.PatientMany) != Constants.EnumSelectLevelType.None
           || (selectedLevel & Constants.EnumSelectLevelType.DeviceMany)  != Constants.EnumSelectLevelType.None) 
      { selectMany = true; }
      dlgViewer.dgViewDetails.SelectionMode = selectMany ? System.Windows.Controls.DataGridSelectionMode.Extended : System.Windows.Controls.DataGridSelectionMode.Single;

      dlgViewer.SelectLevel = selectedLevel;

      // The device check runs second, so PatientOne | DeviceMany ends with MinLevel Device.
      // Without any patient or device bit, the level from Create stays.
      if ((selectedLevel & Constants.EnumSelectLevelType.PatientOne) != Constants.EnumSelectLevelType.None
           || (selectedLevel & Constants.EnumSelectLevelType.PatientMany )!= Constants.EnumSelectLevelType.None) { dlgViewer.MinLevel = DataNodeBase.EnumType.Patient; }
      if ((selectedLevel & Constants.EnumSelectLevelType.DeviceOne) != Constants.EnumSelectLevelType.None 
           || (selectedLevel & Constants.EnumSelectLevelType.DeviceMany) != Constants.EnumSelectLevelType.None) { dlgViewer.MinLevel = DataNodeBase.EnumType.Device; }

      System.Windows.Forms.Screen sc;
      // Without an Owner, the dialog keeps its own position and size.
      if (Owner != null)
      {
        dlgViewer.Owner = Owner;
        dlgViewer.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
        sc = System.Windows.Forms.Screen.FromHandle(new System.Windows.Interop.WindowInteropHelper(Owner).Handle);
        // Width becomes 80 % of the owner's width, and height becomes 80 % of the working area of
        // the screen showing the owner. For example, a working area 1300 high gives a height of
        // 1040.
        dlgViewer.Width = Owner.Width * 0.80f;
        dlgViewer.Height = 0.8f * sc.WorkingArea.Height;
      }    
      
      bool? result = dlgViewer.ShowDialog();
      if (result == null || (bool)result == false) return false;

      // Reached only on success, so a cancelled dialog leaves the caller's array unchanged.
      storageDataValueInfos = dlgViewer.DataNodeSelected;
      return true;
    }
  }
}

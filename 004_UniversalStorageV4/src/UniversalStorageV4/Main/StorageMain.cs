/*
 * Acts as the single entry point a host program uses for a tree of patient, visit, measure and
 * device nodes. Setting TotalPath and then ProfileName picks a profile, loads its setup files and
 * builds or reuses that profile's XML-backed root. Selection, loading, saving, export and import
 * all run through one lazily created ViewerDetails dialog and LoadSaveUpdateProgress. The class is
 * also enumerable: GetEnumerator walks the tree depth-first with parameters that SetLINQParams
 * stores on the instance, and SearchByLINQ and GetPetients filter that walk. The actual-patient
 * fields are shared state that selection and saving update and later saves reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;

using XUtils.DirsAndFiles;
using XUtils.Setup;
using XUtils.DialogsSimple;
using XUtilsUniStore;
using Utils01 = XUtils.DialogsSimple.Utils01;

using UniversalXmlV4.Node;

using UniversalDataV4;
using UniversalDataV4.Constants;
using UniversalDataV4.Values;
using UniversalDataV4.InfGroups;
using UniversalDataV4.Node;
using UniversalDataV4.NodeMemory;
using UniversalDataV4.NodeLoadSaveUpdate;
using UniversalDataV4.ValuesInfos;

using static UniversalStorageV4.Constants;
using UniversalStorageV4.Graphs;
using UniversalStorageV4.Viewer;

namespace UniversalStorageV4.Main {
    /// <summary>
    /// Enumerating an instance only yields useful results after SetLINQParams has named a start
    /// node. TotalPath and ProfileName must be set before any member that touches DataNodeRoot or
    /// the setup files.
    /// </summary>
    public class StorageMain :
        IEnumerable
        {
        /// <summary>
        /// This is static, so every instance and both static profile helpers share one
        /// last-used-profile setup.
        /// </summary>
        public static SetupWrapper<SetupLastUsedProfile> setupLastUsedProfile = new SetupWrapper<SetupLastUsedProfile>(true){LocationType = XUtils.DirsAndFiles.SpecialDirs.EnumLocationType.ApplicationLocalSubDir, FileName = "LastUsedProfile", FileExtension = "xml"};

        /// <summary>
        /// The file location stays unset until the ProfileName setter points it at the profile
        /// folder. The same holds for the export setup below.
        /// </summary>
        private SetupWrapper<SetupGlobal> setupGlobal = new SetupWrapper<SetupGlobal> (true){FileName = "StorageSetupGlobal", LocationType = XUtils.DirsAndFiles.SpecialDirs.EnumLocationType.ApplicationLocalSubDir};
        public SetupGlobal SetupGlobal { get { return setupGlobal.Items; } }

        private SetupWrapper<SetupExport> setupExportImport = new SetupWrapper<SetupExport>(true){FileName = "StorageSetupExport", LocationType = XUtils.DirsAndFiles.SpecialDirs.EnumLocationType.ApplicationLocalSubDir};
        public SetupExport SetupExportImport  { get { return setupExportImport.Items; } }

        /// <summary>
        /// The setup files are written only once the ProfileName setter has given them a path.
        /// Before that, the call does nothing.
        /// </summary>
        public void SetupSave() {
            if (!String.IsNullOrEmpty(setupGlobal.FilePath)) {
                setupGlobal.Save();
                setupExportImport.Save();
            }
        }

        /// <summary>
        /// This is handed to MainWindow only when Configure creates the window. A new value
        /// therefore affects only windows created after it is set.
        /// </summary>
        private MainWindow.EnumLockItem lockItems = MainWindow.EnumLockItem.MainLocation | MainWindow.EnumLockItem.XmlMainNodeType;
        public MainWindow.EnumLockItem LockItems {set {lockItems = value;}}

        /// <summary>
        /// This is null until ProfileName is set, and stays null for a storage version other than
        /// Version4.
        /// </summary>
        DataNodeBase dataNodeRoot = null;

        private ViewerDetails viewerDetails = null;
        private ViewerTree viewerTree = null;

        /// <summary>
        /// This must be set before ProfileName, because the setter passes it to Path.Combine for
        /// the profile and database folders. A null value makes those calls throw.
        /// </summary>
        public string TotalPath {get;set;}

        DataNodeBase.EnumType maxLevel = DataNodeBase.EnumType.None;
        DataNodeBase.EnumType minLevel = DataNodeBase.EnumType.None;
        string deviceName = String.Empty;
        /// <summary>
        /// This caches one root per profile name for the instance's lifetime. Switching back to a
        /// profile returns the same root object and skips rebuilding its database folder.
        /// </summary>
        Dictionary<string,DataNodeBase> profileName2dataNodeRoot = new Dictionary<string, DataNodeBase>();
        string profileName = string.Empty;
        public string ProfileName {
            get {
                return profileName;
            }
            // The order matters here. The name is resolved first, because a blank value can prompt
            // the user or fall back to the last used profile. Only then are the setup paths set
            // and loaded, because the database folder and version are read from the loaded
            // setupGlobal.
            set {
                profileName = CheckProfileName(TotalPath,value);
                setupGlobal.FilePath =
                    setupExportImport.FilePath =
                    Path.Combine(TotalPath, "Profiles", profileName);
                // LoadOrCreate runs on every assignment, even for a cached profile. Its setup is
                // therefore re-read from disk while the root comes from the cache.
                setupGlobal.LoadOrCreate();
                setupExportImport.LoadOrCreate();

                if (profileName2dataNodeRoot.ContainsKey(profileName)) {
                    dataNodeRoot = profileName2dataNodeRoot[profileName];
                } else {
                    // The database folder is chosen step by step. It starts as
                    // TotalPath\DefaultDB. A non-blank xmlDatabaseDir replaces it, and
                    // xmlDefaultSubDir then appends Constants.xmlDatabaseDirDefault to whichever
                    // folder was chosen.
                    string dir = Path.Combine(TotalPath, "DefaultDB");
                    if(!String.IsNullOrWhiteSpace( setupGlobal.Items.xmlDatabaseDir)) {
                        dir = setupGlobal.Items.xmlDatabaseDir;
                    }
                    if (setupGlobal.Items.xmlDefaultSubDir) {
                        dir = Path.Combine(dir, Constants.xmlDatabaseDirDefault);
                    }
                    // For any version other than Version4, dataNodeRoot keeps its current value,
                    // which is null or the previous profile's root. That value is what gets cached
                    // for this profile.
                    switch (setupGlobal.Items.version) {
                        case EnumStorageVersion.Version4:
                            dataNodeRoot = new DataNodeXmlRoot(dir);
                            break;
                        default:
                            break;
                    }
                    profileName2dataNodeRoot.Add(profileName, dataNodeRoot);
                }
            }
        }

        public string DeviceName {
            get {
                return deviceName;
            }
            // If the viewer does not exist yet, the value is only stored here. The ViewerDetails
            // getter then copies it when it builds the viewer. MinLevel works the same way.
            set {
                deviceName = value;
                if(viewerDetails != null) {
                    ViewerDetails.DeviceName = value;
                }
            }
        }

        public UniversalDataV4.Node.DataNodeBase.EnumType MinLevel {
            get {
                return minLevel;
            }
            set {
                minLevel = value;
                if (viewerDetails != null) {
                    ViewerDetails.MinLevel = value;
                }
            }
        }

        /// <summary>
        /// This goes through the ViewerDetails property rather than the field, so setting it
        /// creates the viewer if needed.
        /// </summary>
        public string DoctorActual {
            set {
                ViewerDetails.DoctorActual = value;
            }
        }

        public DataNodeBase DataNodeRoot {
            get {
                return dataNodeRoot;
            }
        }
        public MainWindow MainWindow {get;set;}

        public StorageMain() {
        }

        public void Open() {
        }

        public void Close() {
        }
        #region === Browse/Configure ===
        public void Browse() {
            ViewerDetails.Browse(string.Empty);
        }

        /// <summary>
        /// A closed WPF window cannot be shown again, so the Closing handler clears MainWindow and
        /// the next call builds a fresh modal window with the current lockItems.
        /// </summary>
        public void Configure() {
            if (MainWindow == null) {
                MainWindow = new MainWindow(this, lockItems);
                MainWindow.Title =
                    "UniversalStorage - Configuration [Profile: " + ProfileName + "]";
                MainWindow.Closing += (sender, e) => {
                    MainWindow = null;
                };
            }
            MainWindow.ShowDialog();
        }
        #endregion === Browse/Configure ===

        /// <summary>
        /// The viewer is built on first access, and its root, levels, device name, profile and
        /// selection colour are copied in at that moment. A later ProfileName change does not reach
        /// an already created viewer.
        /// </summary>
        public ViewerDetails ViewerDetails {
            get {
                if (viewerDetails == null) {
                    viewerDetails = new ViewerDetails();
                    viewerDetails.setupGlobal = setupGlobal;
                    viewerDetails.DataNodeRoot = DataNodeRoot;
                    // The colour comes from the colour name stored in the profile's setupGlobal.
                    // That is why this getter should only run after ProfileName has loaded the
                    // setup.
                    viewerDetails.ColorForSelection = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(SetupGlobal.colorForSelectName);
                    viewerDetails.MaxLevel = maxLevel;
                    viewerDetails.MinLevel = minLevel;
                    viewerDetails.DeviceName = deviceName;
                    viewerDetails.ProfileName = ProfileName;
                }
                return viewerDetails;
            }
        }
        /// <summary>
        /// The tree viewer is created once and keeps the root it received then. Later calls only
        /// show it again.
        /// </summary>
        public void ShowTreeStructure() {
            if(viewerTree == null) {
                viewerTree = new ViewerTree();
                viewerTree.DataNodeRoot = DataNodeRoot;
            }
            viewerTree.ShowStructure();
        }
        /// <summary>
        /// Each call builds a new GraphSimple over this instance.
        /// </summary>
        public void Graph() {
            GraphSimple graph = new GraphSimple();
            graph.Simple(this, string.Empty);
        }

        public Window Owner { get; set; }

        #region === Select Patient & Device === 
        /// <summary>
        /// MinLevel is lowered to Patient only for this selection. The finally block restores the
        /// caller's level even if SelectItems throws.
        /// </summary>
        public void SelectPatient() {
            DataNodeBase.EnumType originalMinLevel = MinLevel;
            MinLevel = DataNodeBase.EnumType.Patient;
            try {
                StorageDataValueInfo[] pVal = null;
                ViewerDetails.Owner = Owner;
                // On success, the first selected item becomes the actual patient that
                // SaveToActualPatient and GetActualPatintName use later.
                if (ViewerDetails.SelectItems(null, Constants.EnumSelectLevelType.PatientOne, ref pVal)) {
                    actualPatientStorageInfo = pVal[0];
                    actualPatientDataValue = (DataValueInfoPatient)actualPatientStorageInfo.value.dataValue;
                }
            }
            finally {
                MinLevel = originalMinLevel;
            }
        }
        #endregion

        #region SelectData
        /// <summary>
        /// This returns null when the user cancels or the selection is not under a patient.
        /// Otherwise it returns one device value per selected item, each loaded in full.
        /// </summary>
        public DataValueInfoDevice[] SelectData(string infoText = null, bool multiple = false) {
            StorageDataValueInfo[] selected = null;
            ViewerDetails.Owner = Owner;
            if (!ViewerDetails.SelectItems(infoText, multiple ? EnumSelectLevelType.DeviceMany : EnumSelectLevelType.DeviceOne, ref selected))
                return null;

            // The patient is taken from the path of the first selected item only. With multiple
            // selection, every device is assumed to belong to that same patient.
            StorageDataValue sdVal = selected[0].GetPathNodeType(DataNodeBase.EnumType.Patient);
            actualPatientStorageInfo = new StorageDataValueInfo(sdVal);
            // actualPatientStorageInfo has already been replaced when this cast is attempted. If
            // the cast fails, the message is shown and actualPatientDataValue keeps its previous
            // value.
            try {
                actualPatientDataValue = (DataValueInfoPatient)actualPatientStorageInfo.value.dataValue;
            }
            catch {
                MessageBox.Show("Byl vybrán nesprávný typ / formát dat.", "!!! Nespravný výběr dat");
                return null;
            }

            List<DataValueInfoDevice> list = new List<DataValueInfoDevice>();
            // Each item is loaded before its value is cast. That way the returned devices carry
            // their stored content, not only what the selection list read.
            foreach (StorageDataValueInfo sdvi in selected) {
                sdvi.Load();
                list.Add((DataValueInfoDevice)sdvi.value.dataValue);
            }
            return list.ToArray();
        }
        #endregion

        #region === Save ===

        /// <summary>
        /// With a current patient, the device goes straight under that patient's node. Otherwise
        /// the user is asked first. OK leads to SaveWithProgress with a null patient, which opens
        /// the patient selection, and Cancel returns false without saving.
        /// </summary>
        public bool SaveToActualPatient(DataValueInfoDevice device, string infoText = null) {
            if(actualPatientStorageInfo != null && (actualPatientStorageInfo.value) != null) {
                return SaveWithProgress(infoText, actualPatientStorageInfo.value.dataNode, device);
            }
            else {
                if (DlgLocal(infoText, "Dosud nebyl vybran pacient pro ulození dat!\n" +
                                     "Data tedy zatím nejsou uložena!\n\n" +
                                     "Ano - Nyní vybrat pacienta a data uložit\n" +
                                     "Ne - Data nyni neukladat (možná později)", DlgSimpleText.EnumButtons.OkCancel) == DlgSimpleText.EnumButtons.Ok)  {
                    return SaveWithProgress(infoText, null, device);
                }
            }
            return false;
        }
        public DataNodeBase CreatePatient(string nameFirst, string nameLast, string ident) {
            return CreatePatient(nameFirst, nameLast, ident, string.Empty);
        }

        /// <summary>
        /// This builds a patient value stamped with the current time and fills the Basic group with
        /// first name, last name and ident. It then delegates the doctor group and node creation to
        /// the overload below.
        /// </summary>
        public DataNodeBase CreatePatient(string nameFirst, string nameLast, string ident, string nameDoctor) {
            DataValueInfoPatient infoPatient = new DataValueInfoPatient("Patient") {DateTime = DateTime.Now};
            InfoGroup infoGroup = infoPatient.InfoGroups.Add(ConstantItems.Patient.InfoGroups.Basic);
            infoGroup.Items.GetOrCreate<DataValuePrimitiveString>(ConstantItems.Patient.InfoGroups.BasicItems.NameFirst).Value  = nameFirst;
            infoGroup.Items.GetOrCreate<DataValuePrimitiveString>(ConstantItems.Patient.InfoGroups.BasicItems.NameLast).Value  = nameLast;
            infoGroup.Items.GetOrCreate<DataValuePrimitiveString>(ConstantItems.Patient.InfoGroups.BasicItems.Ident).Value      = ident;
            return CreatePatient(infoPatient, nameDoctor);
        }

        /// <summary>
        /// This adds the patient under DataNodeRoot and creates one Visit and one Measure child
        /// beneath it. It returns the Measure node, not the patient node. SaveWithProgressDevices
        /// passes that node to SaveWithProgress as its starting point, so the descent there finds a
        /// measure value at once and does not step down.
        /// </summary>
        public DataNodeBase CreatePatient(DataValueInfoPatient infoPatient, string nameDoctor) {
            InfoGroup infoGroup = infoPatient.InfoGroups.Add(ConstantItems.Patient.InfoGroups.Doctor);
            infoGroup.Items.Add(new DataValueListString(ConstantItems.Patient.InfoGroups.DoctorItems.Names, nameDoctor));
            DataNodeBase dataNodePatient = DataNodeRoot.AddChild(infoPatient, 0);
            DataNodeBase dataNodeVisit = null;
            DataNodeBase dataNodeMeasure = null;
            dataNodeVisit = dataNodePatient.AddChild(new DataValueInfoVisit("Visit"), 0);
            dataNodeMeasure = dataNodeVisit.AddChild(new DataValueInfoMeasure("Measure"), 0);
            return dataNodeMeasure;
        }

        /// <summary>
        /// This lists every patient from the root and filters them. A null or empty first or last
        /// name matches any value. The ident is compared only when identIn is not blank, and a
        /// patient without an ident then never matches. It returns null, not an empty array, when
        /// nothing matches.
        /// </summary>
        public StorageDataValueInfo[] GetPetients(string nameFirstIn, string nameLastIn, string identIn, bool onlyFirst) {
            StorageDataValueInfo[] sdvi = null;
            // This passes no name filter, so every Patient node is returned and the loop below
            // does the matching.
            sdvi = SearchByLINQ(DataNodeRoot, DataNodeBase.EnumType.Patient, null, EnumSearchByLINQParams.None);
            if (sdvi == null || sdvi.Length == 0)
                return null;
            List<StorageDataValueInfo> list = new List<StorageDataValueInfo>();
            foreach (StorageDataValueInfo sdv in sdvi) {
                DataValueInfoPatient infoPatient = (DataValueInfoPatient)sdv.value.dataValue;
                InfoGroup infoGroup = infoPatient.InfoGroups.GetOrCreate(ConstantItems.Patient.InfoGroups.Basic);
                string nameFirst = UniversalDataV4.Opravy.GetNameFirst(infoGroup);
                string nameLast = UniversalDataV4.Opravy.GetNameLast(infoGroup);
                // Example: nameFirstIn "Jan", nameLastIn "" and identIn null match every patient
                // whose first name is exactly "Jan", whatever their last name.
                if ((String.IsNullOrEmpty(nameFirstIn) || (nameFirst == nameFirstIn)) &&
                    (String.IsNullOrEmpty(nameLastIn) || (nameLast == nameLastIn))) {
                    if (!String.IsNullOrWhiteSpace(identIn)) {
                        string ident = infoGroup.Items.Get<DataValuePrimitiveString>(ConstantItems.Patient.InfoGroups.BasicItems.Ident).Value;
                        if (String.IsNullOrWhiteSpace(ident))
                            continue;
                        if (identIn != ident)
                            continue;
                    }
                    list.Add(sdv);
                    // With onlyFirst, the walk order of GetEnumerator decides which matching
                    // patient is returned.
                    if (onlyFirst) {
                        break;
                    }
                }
            }
            if (list.Count == 0)
                return null;
            return list.ToArray();
        }

        /// <summary>
        /// The user selects items at the given level. Each selected node that holds an info item is
        /// then loaded with progress, and the stored value is refreshed from the node. It returns
        /// false on cancel or when nothing was selected.
        /// </summary>
        public bool LoadWithProgress(string headerText, EnumSelectLevelType levelToSelect, ref StorageDataValueInfo[] storageDataValueInfos) {
            if(String.IsNullOrEmpty(headerText)) headerText = "Nacteni polozky / polozek";
            ViewerDetails.Owner = Owner;
            if(!ViewerDetails.SelectItems(headerText, levelToSelect, ref storageDataValueInfos)) {
                return false;
            }
            LoadSaveUpdateProgress progress = new LoadSaveUpdateProgress ();
            foreach (StorageDataValueInfo sdv in storageDataValueInfos) {
                if (sdv.value.dataNode.Value.IsInfoItem) {
                    progress.LoadSaveUpdate(LoadSaveUpdateProgress.EnumActionProcessed.Load, sdv.value.dataNode, headerText, sdv.value.dataValue.Name, sdv.value.dataNode.Items);
                }
                // This runs for every item, loaded or not, so callers always read the node's
                // current value rather than the one captured during selection.
                sdv.value.dataValue = sdv.value.dataNode.Value;
            }
            if (storageDataValueInfos == null || storageDataValueInfos.Length == 0) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The patient node is copied into a local before the call, so a patient chosen in the
        /// selection dialog is not passed back to this caller.
        /// </summary>
        public bool SaveWithProgress(string headerText, DataNodeBase dataNodePatient, DataValueInfoDevice device) {
            return SaveWithProgress(headerText, ref dataNodePatient, device);
        }

        /// <summary>
        /// The ref parameter lets SaveWithProgressDevices keep the patient chosen on its first
        /// device. Example: with three devices and no patient, the first call opens the selection
        /// and stores the chosen node in the caller's variable, and the next two calls skip the
        /// dialog.
        /// </summary>
        public bool SaveWithProgress(string headerText, ref DataNodeBase dataNodePatient, DataValueInfoDevice device) {
            // With no patient given, the user picks exactly one. That choice also becomes the
            // actual patient for later SaveToActualPatient calls.
            if (dataNodePatient == null) {
                StorageDataValueInfo[] pVal = null;
                ViewerDetails.Owner = Owner;
                if (!ViewerDetails.SelectItems(headerText, EnumSelectLevelType.PatientOne, ref pVal)) {
                    return false;
                }
                dataNodePatient = pVal[0].value.dataNode;
                actualPatientStorageInfo = pVal[0];
                actualPatientDataValue = (DataValueInfoPatient)pVal[0].value.dataValue;
            }
            DataNodeBase dataNodeVisit = dataNodePatient;
            // Starting at the patient node, this takes the first child at each level until it
            // reaches a Measure node (InfoMeasure). Data is therefore always saved under the first
            // child chain, never under a later visit.
            for (; dataNodeVisit.Value.DataType != ConstantTypes.EnumDataValueType.InfoMeasure; dataNodeVisit = dataNodeVisit.GetChildren()[0]);

            // The device is stored in a child of the measure node. The child is taken from the
            // existing children or newly created, depending on what ExisitngChildOrNew does in
            // CreateChild.
            DataNodeBase dataNode = dataNodeVisit.CreateChild(DataNodeBase.EnumAddChildType.ExisitngChildOrNew);
            dataNode.Value = device;
            // The item list written by the save comes from an in-memory node built from the
            // device. The target node's own children are not used for this.
            DataNodeMemory dnm = new DataNodeMemory(device);
            // The user can attach a comment to the device before the write starts, so the comment
            // is saved with it.
            Dlgs01.CommentToInfoItem(Owner, Utils01.EnumToWhat.MedMeasure, device, Dlgs01.EnumDlgToWhat.CommentSaveData);
            LoadSaveUpdateProgress progress = new LoadSaveUpdateProgress { Owner = Owner };
            progress.LoadSaveUpdate(LoadSaveUpdateProgress.EnumActionProcessed.Save, dataNode, headerText, dataNode.Value.Name, dnm.Items);
            return true;
        }

        /// <summary>
        /// This writes the node's current value and its own items back as an update. It returns
        /// true once the progress call returns.
        /// </summary>
        public bool UpdateWithProgress(string headerText, DataNodeBase dataNode) {
            if(String.IsNullOrEmpty(headerText)) headerText = "Aktualizace polozky / polozek";
            LoadSaveUpdateProgress progress = new LoadSaveUpdateProgress { Owner = Owner };
            progress.LoadSaveUpdate(LoadSaveUpdateProgress.EnumActionProcessed.Update, dataNode, headerText, dataNode.Value.Name, dataNode.Items);
            return true;
        }

        /// <summary>
        /// The single-device overloads wrap the device in a one-element array. Headers and names
        /// left null skip the automatic patient lookup.
        /// </summary>
        public bool SaveWithProgressDevice(DataValueInfoDevice dataValueInfoDevice) {
            return SaveWithProgressDevice(dataValueInfoDevice, null, null, null, null);
        }
        public bool SaveWithProgressDevice(DataValueInfoDevice dataValueInfoDevice, string headerText) {
            return SaveWithProgressDevice(dataValueInfoDevice, headerText, null, null, null);
        }
        public bool SaveWithProgressDevice(DataValueInfoDevice dataValueInfoDevice, string headerText, string nameFirst, string nameLast, string ident) {
            return SaveWithProgressDevices(new DataValueInfoDevice[]{dataValueInfoDevice}, headerText, nameFirst, nameLast, ident);
        }

        public bool SaveWithProgressDevices(DataValueInfoDevice[] dataValueInfoDevices) {
            return SaveWithProgressDevices(dataValueInfoDevices, null, null, null, null);
        }

        public bool SaveWithProgressDevices(DataValueInfoDevice[] dataValueInfoDevices, string headerText) {
            return SaveWithProgressDevices(dataValueInfoDevices, headerText, null, null, null);
        }
        /// <summary>
        /// Automatic placement is tried only when both names are non-null; an empty string counts
        /// as given. Example: nameFirst "" and nameLast "" make GetPetients treat both as
        /// wildcards, so the first patient in walk order is offered.
        /// </summary>
        public bool SaveWithProgressDevices(DataValueInfoDevice[] dataValueInfoDevices, string headerText, string nameFirst, string nameLast, string ident) {
            DataNodeBase dataNodePatient = null;
            // A found patient is used only if the user confirms. An unknown patient is created
            // only if the user confirms, with the viewer's current doctor. If the user declines,
            // dataNodePatient stays null, and the first save then asks for a patient manually.
            if ((nameFirst != null) && (nameLast != null)) {
                StorageDataValueInfo[] sdvi = GetPetients(nameFirst, nameLast, ident, true);
                if (sdvi != null && sdvi.Length > 0) {
                    if (DlgLocal(headerText, 
                                   "Uložit automaticky pod tohoto pacienta!\n'" +
                                   nameFirst + " " + nameLast + 
                                   (String.IsNullOrWhiteSpace(ident) ? "" : "   /   " + ident) + "'\n\n" +
                                   "Yes/Ano - Uložit automaticky\nNo/Ne - Uložím manuálně", DlgSimpleText.EnumButtons.OkCancel) == DlgSimpleText.EnumButtons.Ok) {
                        dataNodePatient = sdvi[0].value.dataNode;
                    }
                }
                else {
                    if (DlgLocal(headerText, 
                                   "Zatím není záznam pro tohoto pacienta!\n'" +
                                   nameFirst + " " + nameLast + 
                                   (String.IsNullOrWhiteSpace(ident) ? "" : "   /   " + ident) + "'\n\n" +
                                   "Yes/Ano - Vytvořit záznam a uložit automaticky\nNo/Ne - Vytvořím záznam a uložím manuálně", DlgSimpleText.EnumButtons.OkCancel) == DlgSimpleText.EnumButtons.Ok) {
                        dataNodePatient = CreatePatient(nameFirst, nameLast, ident, ViewerDetails.DoctorActual);
                    }
                }
            }
            // A failed save is only reported. The loop carries on with the next device, and the
            // method returns true regardless.
            foreach (DataValueInfoDevice div in dataValueInfoDevices) {
                if (!SaveWithProgress(headerText, ref dataNodePatient, div)) {
                    DlgLocal(headerText, 
                               "Data s názvem '" +
                               div.Name + "'\nse nepodařilo uložit!", DlgSimpleText.EnumButtons.Ok);
                }
            }
            
            return true;
        }
        #endregion === Save ===

        #region === Load ===
        /// <summary>
        /// By default only one device is selected, and the caller's array is replaced only when
        /// loading succeeds with at least one item.
        /// </summary>
        public bool LoadWithProgressDevices(ref DataValueInfoDevice[] dataValueInfoDevices) {
            return LoadWithProgressDevices(ref dataValueInfoDevices, true, null);
        }
        public bool LoadWithProgressDevices(ref DataValueInfoDevice[] dataValueInfoDevices, bool onlyOne) {
            return LoadWithProgressDevices(ref dataValueInfoDevices, onlyOne, null);
        }
        /// <summary>
        /// Every loaded value is cast to DataValueInfoDevice. The Device selection levels are
        /// relied on to return only device nodes.
        /// </summary>
        public bool LoadWithProgressDevices(ref DataValueInfoDevice[] dataValueInfoDevices, bool onlyOne, string headerText) {
            StorageDataValueInfo[] storageDataValueInfos = null;
            if (!LoadWithProgressAny(ref storageDataValueInfos, onlyOne ? EnumSelectLevelType.DeviceOne : EnumSelectLevelType.DeviceMany, headerText)) {
                return false;
            }
            else if (storageDataValueInfos == null || storageDataValueInfos.Length == 0) {
                return false;
            }
            else {
                List<DataValueInfoDevice> list = new List<DataValueInfoDevice>();
                foreach (StorageDataValueInfo svdi in storageDataValueInfos) {
                    list.Add((DataValueInfoDevice)svdi.value.dataValue);
                }
                dataValueInfoDevices = list.ToArray();
                return true;
            }
        }

        /// <summary>
        /// The argument order is changed here to match LoadWithProgress.
        /// </summary>
        public bool LoadWithProgressAny(ref StorageDataValueInfo[] storageDataValueInfos, EnumSelectLevelType levelToSelect, string headerText) {
            return LoadWithProgress(headerText, levelToSelect, ref storageDataValueInfos);
        }
        #endregion === Load === === Save ===

        /// <summary>
        /// A blank header falls back to a default title. The dialog is sized relative to Owner
        /// before it is shown modally, and the pressed button is returned.
        /// </summary>
        private DlgSimpleText.EnumButtons DlgLocal(string textHeader, string textMain, DlgSimpleText.EnumButtons buttons = DlgSimpleText.EnumButtons.OkCancel) {
            XUtils.DialogsSimple.DlgSimpleText dlgTextSimple = new XUtils.DialogsSimple.DlgSimpleText {
                TextDailog = !String.IsNullOrWhiteSpace(textHeader) ? textHeader : "Ukládání dat",
                TextMain = textMain,
                Buttons = buttons,
                Owner = Owner
            };
            XUtils.DialogsSimple.Utils01.SetDialogSizeToOwner(Owner,dlgTextSimple.DlgWindow, 50, 50 , Utils01.EnumToWhat.BigDialog);
            dlgTextSimple.ShowDailog();
            return dlgTextSimple.Result;
        }

        /// <summary>
        /// These hold the patient last chosen through SelectPatient, SelectData or the selection in
        /// SaveWithProgress. They are public, so callers may also set or clear them directly.
        /// </summary>
        public StorageDataValueInfo actualPatientStorageInfo = null;
        public DataValueInfoPatient actualPatientDataValue = null;

        /// <summary>
        /// This returns "---" when no patient is set, or when reading the Basic group or its names
        /// throws.
        /// </summary>
        public string GetActualPatintName() {
            if (actualPatientDataValue == null)
                return "---";
            try {
                InfoGroup ig = actualPatientDataValue.InfoGroups.Get(ConstantItems.Patient.InfoGroups.Basic);
                return UniversalDataV4.Opravy.GetNameFirst(ig) + " " + UniversalDataV4.Opravy.GetNameLast(ig);
            }
            catch {
                return "---";
            }
        }

        public  void BackUp(string backupDirectory) {
        }

        public  void Restore(string backupDirectory) {

        }

        #region === Export === Im

        /// <summary>
        /// A stored last export folder overrides the argument. The argument is used only when no
        /// folder is stored.
        /// </summary>
        public  bool Export(string headerText, string directory) {
            if (string.IsNullOrEmpty(directory) || (!String.IsNullOrEmpty(setupExportImport.Items.lastExportDir))) {
                directory = setupExportImport.Items.lastExportDir;
            }
            if (string.IsNullOrEmpty(directory)) {
                directory = setupExportImport.Items.lastExportDir;
            }
            if (String.IsNullOrEmpty(headerText)) headerText = "Export polozky / polozek";
            StorageDataValueInfo[] storageDataValueInfos = null;
            if (!ViewerDetails.SelectItems(headerText, EnumSelectLevelType.DeviceOne, ref storageDataValueInfos)) {
                return false;
            }
            // The selection is limited to one device, and the export keeps that device's name.
            DataNodeBase dataNodeBase = storageDataValueInfos[0].value.dataNode;
            return ExportExternal(headerText, dataNodeBase, ref directory, null);
        }

        /// <summary>
        /// Writes the device into the chosen folder as the only kind of child of a store root there,
        /// so that ImportExternal reads it back.
        /// </summary>
        public  bool ExportExternal(string headerText, DataNodeBase dataNodeBase, ref string directory, string name) {
            DataValueInfoDevice device = (DataValueInfoDevice)dataNodeBase.Value;
            // A device read without its sets is loaded whole first.
            if (device.ItemsAllBase.Length == 0) {
                dataNodeBase.Load();
                device = (DataValueInfoDevice)dataNodeBase.Value;
            }
            // The folder dialog opens at the resolved folder. Cancelling leaves both the ref
            // argument and the stored setup unchanged.
            string selected = SelectDirectory(headerText, directory);
            if (selected == null)
                return false;
            // The chosen folder goes back to the caller and becomes lastExportDir. SetupSave
            // writes it only if a profile path is set.
            directory = setupExportImport.Items.lastExportDir = selected;
            SetupSave();
            if (name != null)
                device.Name = name;
            // The chosen folder is opened as its own XML root and the device is added beneath it.
            // It is not written into DataNodeRoot.
            new DataNodeXmlRoot(directory).AddChild(device);
            return true;
        }

        /// <summary>
        /// This uses the WinForms folder browser and returns null unless the user confirms with OK.
        /// </summary>
        private string SelectDirectory(string headerText, string directory) {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog { Description = headerText, SelectedPath = directory };
            return dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dlg.SelectedPath : null;
        }
        
        /// <summary>
        /// This overload leaves the whole export to ExportImport.Export.ToTarget with this store
        /// and the export setup.
        /// </summary>
        public  void Export() {
            ExportImport.Export.ToTarget (this, string.Empty, SetupExportImport);
        }

        /// <summary>
        /// The same folder precedence as Export applies here, using lastImportDir.
        /// </summary>
        public bool Import(string headerText, string directory) {
            if (string.IsNullOrEmpty(directory) || !String.IsNullOrEmpty(setupExportImport.Items.lastImportDir)) {
                directory = setupExportImport.Items.lastImportDir;
            }
            if (string.IsNullOrEmpty(directory)) {
                directory = setupExportImport.Items.lastImportDir;
            }

            DataNodeBase dataNodeBase = null;
            if (!ImportExternal(headerText, directory, ref dataNodeBase)) {
                return false;
            }
            DataValueInfoDevice dataValueInfo = (DataValueInfoDevice)dataNodeBase.Value;
            // The imported device is saved with no patient given, so the user always picks the
            // target patient.
            return SaveWithProgress(headerText, null, dataValueInfo);
        }

        /// <summary>
        /// Reads the first device that ExportExternal wrote into the chosen folder, loaded whole.
        /// </summary>
        public bool ImportExternal(string headerText, string directory, ref DataNodeBase dataNodeBase) {
            string selected = SelectDirectory(headerText, directory);
            if (selected == null)
                return false;
            // The folder is recorded as lastImportDir even when it turns out to hold no device.
            setupExportImport.Items.lastImportDir = selected;
            SetupSave();
            // Children are checked in the order GetChildren returns them, and the first device
            // found wins.
            foreach (DataNodeBase dataNode in new DataNodeXmlRoot(selected).GetChildren()) {
                if (dataNode.Value is DataValueInfoDevice) {
                    dataNode.Load();
                    dataNodeBase = dataNode;
                    return true;
                }
            }
            return false;
        }
        #endregion === Export === Im


        #region === FOREACH ===
        /// <summary>
        /// The walk is depth-first and pre-order over searchLINQOpenNodes, used as a stack: the
        /// head is taken and its children are inserted at the head in their own order. Example: a
        /// root R with patients P1 and P2, and P1 with visit V1, is visited as R, P1, V1, P2. Code
        /// after a yield runs only while the caller keeps enumerating, so the final cleanup needs a
        /// full enumeration.
        /// </summary>
        public IEnumerator GetEnumerator () {
            // The progress window is created once, with the Owner set at that time, and reused by
            // every later search.
            if (iProgressActivity == null)
                iProgressActivity = new XUtils.DialogsSimple.UseProgressActivity(Owner, "Prohledavani uloziste", "Pocet prohledanych polozek");
            if (searchLINQOpenNodes == null) {
                searchLINQOpenNodes = new List<DataNodeBase>();
            }
            else {
                searchLINQOpenNodes.Clear();
            }
            // Each enumeration restarts from the stored start node, so SetLINQParams must be
            // called before every search that needs other bounds.
            searchLINQOpenNodes.Insert(0, searchLINQDataNodeStart);
            if (iProgressActivity != null)
                iProgressActivity.Items(0);
            if (iProgressActivity != null)
                iProgressActivity.Start();
            while (searchLINQOpenNodes.Count > 0) {
                searchLINQNodesCount++;
                // Once the user requests a stop, the loop ends and the nodes still waiting are
                // neither yielded nor expanded.
                if (iProgressActivity == null || !iProgressActivity.StopSignal) {
                    DataNodeBase dataNodeBase = searchLINQOpenNodes[0];
                    searchLINQOpenNodes.RemoveAt (0);
                    if (iProgressActivity != null)
                        iProgressActivity.ItemActual((uint)searchLINQNodesCount);
                    // The bounds depend on the order of the EnumType values: a node is yielded
                    // when its type lies from searchLINQNodeTypeHigh through
                    // searchLINQNodeTypeLow. Nodes of type None are never yielded.
                    if ((dataNodeBase.Type != DataNodeBase.EnumType.None) &&
                        (dataNodeBase.Type >= searchLINQNodeTypeHigh) &&
                        (dataNodeBase.Type <= searchLINQNodeTypeLow)) {
                        switch (searchLINQOutputType) {
                            case EnumSearchLINQOutputType.StorageDataValueInfo:
                                // The result starts at the found node, and every ancestor up to
                                // the root is added to its path. MyWherePredicate and SelectData
                                // later look up Patient and other levels in that path.
                                StorageDataValueInfo pathBase = new StorageDataValueInfo(dataNodeBase.Value, dataNodeBase); 
                                DataNodeBase dataNodeBaseLoop = dataNodeBase;
                                // Only StorageDataValueInfo output yields items. DataValueExtBase
                                // and any other value produce no results.
                                while (dataNodeBaseLoop.Parent != null) {
                                    dataNodeBaseLoop = dataNodeBaseLoop.Parent;
                                    pathBase.AddPath(new StorageDataValue(dataNodeBaseLoop.Value, dataNodeBaseLoop));
                                }
                                yield return pathBase;
                                break;
                            case EnumSearchLINQOutputType.DataValueExtBase:
                                break;
                            default:
                                break;
                        }
                    }
                    // Only nodes ordered before the lowest requested type are expanded. With
                    // Patient as both bounds, the walk therefore never opens a patient's children.
                    // None nodes are never expanded.
                    if ((dataNodeBase.Type != DataNodeBase.EnumType.None) && (dataNodeBase.Type < searchLINQNodeTypeLow)) {
                        ExpandNode(dataNodeBase);
                    }
                }
                else {
                    break;
                }
            }
            // When last is false, the progress window stays visible and the node count carries
            // over into the next search.
            if (searchLINQLast) {
                if (iProgressActivity != null)
                    iProgressActivity.Hide();
                searchLINQNodesCount = 0;
            }
        }

        IUseProgressActivity iProgressActivity = null;
        /// <summary>
        /// The children go to the head of the list, so they are visited before any sibling of their
        /// parent.
        /// </summary>
        private void ExpandNode(DataNodeBase dataNodeBase) {
            DataNodeBase[] dataNodeBases = dataNodeBase.GetChildren();
            searchLINQOpenNodes.InsertRange(0, dataNodeBases);
        }

        /// <summary>
        /// These fields are the parameters of the next enumeration. Because they live on the
        /// instance, each enumeration uses whatever SetLINQParams last stored.
        /// </summary>
        bool searchLINQLast = true;
        DataNodeBase.EnumType searchLINQNodeTypeHigh = DataNodeBase.EnumType.Patient;
        DataNodeBase.EnumType searchLINQNodeTypeLow = DataNodeBase.EnumType.Measure;
        EnumSearchLINQOutputType searchLINQOutputType;
        DataNodeBase searchLINQDataNodeStart = null;
        List<DataNodeBase> searchLINQOpenNodes = null;
        int searchLINQNodesCount = 0;
        /// <summary>
        /// The single type is used as both bounds, so only nodes of exactly that type are returned.
        /// </summary>
        public StorageMain SetLINQParams(DataNodeBase dataNodeMain, DataNodeBase.EnumType nodeType, bool last) {
            return SetLINQParams(dataNodeMain, nodeType, nodeType, last);
        }
        /// <summary>
        /// The output type is reset to StorageDataValueInfo each time. SetLINQOutput must therefore
        /// come after this call in a chain. Returning this lets the call sit directly in a LINQ
        /// query.
        /// </summary>
        public StorageMain SetLINQParams(DataNodeBase dataNodeMain, DataNodeBase.EnumType nodeTypeHigh, DataNodeBase.EnumType nodeTypeLow, bool last) {
            this.searchLINQNodeTypeHigh = nodeTypeHigh;
            this.searchLINQNodeTypeLow = nodeTypeLow;
            this.searchLINQDataNodeStart = dataNodeMain;
            this.searchLINQOutputType = EnumSearchLINQOutputType.StorageDataValueInfo;
            this.searchLINQLast = last;
            return this;
        }
        public StorageMain SetLINQOutput(EnumSearchLINQOutputType outputType) {
            this.searchLINQOutputType = outputType;
            return this;
        }

        /// <summary>
        /// The plain overload always hides the progress window and resets the count at the end of
        /// the search.
        /// </summary>
        public StorageDataValueInfo[] SearchByLINQ(DataNodeBase dataNodeMain, DataNodeBase.EnumType nodeType, Dictionary<DataNodeBase.EnumType, string> dataTypesAndNames, EnumSearchByLINQParams param) {
            return SearchByLINQ(dataNodeMain, nodeType, dataTypesAndNames, true, param);
        }
        public StorageDataValueInfo[] SearchByLINQ(DataNodeBase dataNodeMain, DataNodeBase.EnumType nodeType, Dictionary<DataNodeBase.EnumType,string> dataTypesAndNames, bool last, EnumSearchByLINQParams param) {
            List<StorageDataValueInfo> list = new List<StorageDataValueInfo>();
            // OfType drops anything that is not a StorageDataValueInfo. MyWherePredicate filters
            // lazily, while the foreach below drives the walk.
            var selected = from c in SetLINQParams(dataNodeMain, nodeType, last).OfType<StorageDataValueInfo>()
                           where MyWherePredicate(c, dataTypesAndNames)
                           select c;
            foreach (StorageDataValueInfo c in selected) {
                // LoadData loads each match's node fully and refreshes the stored value. Without
                // it, the values are as the walk read them.
                if ((param & EnumSearchByLINQParams.LoadData) != 0) {
                    c.value.dataNode.Load();
                    c.value.dataValue = c.value.dataNode.Value;
                }
                list.Add(c);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Each key names a level, and that level's node must carry exactly the given name. A node
        /// of the same type as the match is checked directly, and any other level is taken from the
        /// match's recorded path. A null or empty dictionary accepts everything, and any exception,
        /// such as a level missing from the path, rejects the item.
        /// </summary>
        public bool MyWherePredicate(StorageDataValueInfo sdvi, Dictionary<DataNodeBase.EnumType, string> dataTypesAndNames) {
            if(dataTypesAndNames == null || dataTypesAndNames.Count == 0) {
                return true;
            }
            try {
                DataNodeBase dataNodeOfType = null;
                foreach (DataNodeBase.EnumType nodeTypeCurrent in dataTypesAndNames.Keys) {
                    if (sdvi.value.dataNode.Type == nodeTypeCurrent) {    // Same type as main
                        dataNodeOfType = sdvi.value.dataNode;
                    }
                    else {
                        dataNodeOfType = sdvi.GetPathNodeType(nodeTypeCurrent).dataNode;
                    }
                    if (dataNodeOfType.Value.Name != dataTypesAndNames[nodeTypeCurrent]) {
                        return false;
                    }
                }
                return true;
            }
            catch {
                return false;
            }
        }
        #endregion === LINQ === FOREACH ===

        #region === Profiles ===
        /// <summary>
        /// This makes sure the Profiles folder exists and returns its subfolder names. "Default" is
        /// added first if no such folder exists. Example: folders Work and Test give Default, Work,
        /// Test, in the order Directory.GetDirectories returns them.
        /// </summary>
        public static string[] GetAllProfilesNames(string dirBase) {
            List<string> list = new List<string>();
            XUtils.DirsAndFiles.Dirs.CreateIfNotExist(dirBase, "Profiles");
            foreach (string dir in Directory.GetDirectories(Path.Combine(dirBase, "Profiles"))) {
                // GetFileNameWithoutExtension cuts a folder name at its last dot, so a folder
                // named a.b is listed as a.
                list.Add(Path.GetFileNameWithoutExtension(dir));
            }
            if(!list.Contains("Default")) {
                list.Insert(0, "Default");
            }
            return list.ToArray();
        }
        /// <summary>
        /// The shared setup is loaded once, from the Profiles folder of the first dirBase passed.
        /// After IsLoaded reports true, a different dirBase has no effect.
        /// </summary>
        public static string GetLastProfileName(string dirBase) {
            if (!setupLastUsedProfile.IsLoaded) {
                setupLastUsedProfile.FilePath = Path.Combine(dirBase, "Profiles");
                setupLastUsedProfile.LoadOrCreate();
            }
            return setupLastUsedProfile.Items.lastUsedNameOfProfile;
        }

        /// <summary>
        /// A non-blank name is accepted as given, recorded as last used when it differs, and
        /// returned without any dialog.
        /// </summary>
        internal string CheckProfileName(string dirBase, string profileName) {
            if (!String.IsNullOrWhiteSpace(profileName)) {
                if ((GetLastProfileName(dirBase) != profileName)) {
                    setupLastUsedProfile.Items.lastUsedNameOfProfile = profileName;
                    setupLastUsedProfile.Save();
                }
                return profileName;
            }

            // A blank name falls back to the last used profile, and then to "Default".
            profileName = GetLastProfileName(dirBase);
            if (String.IsNullOrWhiteSpace(profileName))
                profileName = "Default";

            // With askForNameOfProfile set, the fallback is only offered as a preset. The editable
            // drop-down also accepts a new name, and a new name gets its own profile folder.
            if (setupLastUsedProfile.Items.askForNameOfProfile) {
                string[] profileNames = GetAllProfilesNames(dirBase);
                DlgSimpleComboBox dlgNames = new DlgSimpleComboBox {
                    TextHeader = "Vyber profilu / konfigurace uloziste",
                    TextLabel = "Existujici profily / konfigurace",
                    Style = System.Windows.Forms.ComboBoxStyle.DropDown,
                    ComboBoxValues = profileNames.ToArray(),
                    ComboBoxValueAsString = profileName
                };
                // Cancelling asks the WPF application to shut down instead of returning a choice.
                if (!(dlgNames.ShowDialog() == System.Windows.Forms.DialogResult.OK)) {
                    System.Windows.Application.Current.Shutdown();
                }
                profileName = dlgNames.ComboBoxValueAsString;
                if (String.IsNullOrWhiteSpace(profileName))
                    profileName = "Default";
                if(setupLastUsedProfile.Items.lastUsedNameOfProfile != profileName) {
                    setupLastUsedProfile.Items.lastUsedNameOfProfile = profileName;
                    setupLastUsedProfile.Save();
                }
                if (!profileNames.Contains(profileName)) {
                    Directory.CreateDirectory(
                        Path.Combine(dirBase, "Profiles",
                        profileName));
                }
            }
            return profileName;
        }
        #endregion === Profiles ===

        /// <summary>
        /// LoadData is tested with a bitwise AND, so further flags can be combined with it.
        /// </summary>
        [Flags]
        public enum EnumSearchByLINQParams {
            None = 0,
            LoadData = 1,
        }

        /// <summary>
        /// Only StorageDataValueInfo produces results in GetEnumerator.
        /// </summary>
        public enum EnumSearchLINQOutputType {
            StorageDataValueInfo = 0,
            DataValueExtBase = 1,
        }
    }
}

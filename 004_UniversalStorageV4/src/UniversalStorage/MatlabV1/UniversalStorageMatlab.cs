/*
 * Exposes a storage of patients and their devices as flat static calls that return Matlab-friendly
 * results: doubles for counts, strings, string arrays and small info structs. Start opens the
 * storage and SetPatientActive fixes the patient node. One of the SelectDevices calls then fills
 * the shared device list, and SetDeviceActive, ToFirst or ToNext choose the current device whose
 * sets, lists, items and data the remaining getters read. Set, list, item and data idents may be a
 * double, taken as a position, or anything else, looked up by its string form. Failures are caught
 * and turned into -1, null or valid = false, with an optional message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using UniversalDataV4;
using UniversalDataV4.Node;
using System.Collections;
using UniversalStorageV4.Main;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.Values;
using UniversalDataV4.Constants;
using UniversalDataV4.Items;
using UniversalDataV4.InfGroups;

namespace UniversalStorage.MatlabV1
{
    /// <summary>
    /// Matlab efektivne pouziva tato definicia:
    /// - struct array (struct 1D)  - prazdny struct         - nemusi byt [] - nevyzaduje sa
    /// - string                    - prazdny string         - "" - nevyzaduje sa
    /// - cell array (v C# Object[])        - prazdny cell           - {} - nevyzaduje sa
    ///                                     - niekedy cell aj string
    /// - int                       - alwayas double - vyzaduje sa
    /// - double matrix             - prazdna matrix         - [] - vyzaduje sa
    /// </summary>
    public partial class MatlabMain
    {
        /// <summary>
        /// Struktura pre komunikaciu informacii o pacientovi.
        /// </summary>
        public struct PatientInfo
        {
            /// <summary>
            /// False when the call that filled the struct failed; the name fields are then left
            /// null.
            /// </summary>
            public bool valid;

            // to treba predkladat podla uzanosti filtrovania daneho profilu
            public string nameFirst;
            public string nameLast;
        }

        /// <summary>
        /// Struktura pre komunikaciu informacii o devicovi.
        /// </summary>
        public struct DeviceInfo
        {
            public bool valid;

            /// PRIMARNA DATA
            public string name;
            /// <summary>
            /// Left at default(DateTime) when the device does not have DateTimeXMLSpecified set.
            /// </summary>
            public DateTime time;

            /// SEKUNDARNA DATA
            public string note;
        }

        /// <summary>
        /// Struktura pre komunikaciu informacii o Data.
        /// </summary>
        public struct DataInfo
        {
            public bool valid;

            /// PRIMARNA DATA
            public string name;
            /// <summary>
            /// Copied from the data's DateTime without checking whether a time was specified.
            /// </summary>
            public DateTime time;
        }

        /// <summary>
        /// When true, each catch block that returns a failure value first shows the exception text
        /// in a WPF message box; when false, the returned -1, null or valid = false is the only
        /// sign of failure.
        /// </summary>
        public static bool ShowExceptions
        {
            get;
            set;
        }

        /// <summary>
        /// The patient queries, Configure and SelectDevicesByUser all read the static Storage
        /// created here. The setup folder is fixed to SetupUniversalStorage beside the executing
        /// assembly, the storage is opened, and only then is the profile name assigned. MinLevel is
        /// ReadData here, while UniversalStorageLocal.Init uses ReadSys. The device list, active
        /// patient and indexing flag are not reset by this call.
        /// </summary>
        public static void Start(string profileName)
        {
            // Nastavenie storage
            Storage = new StorageMain() { MinLevel = DataNodeBase.EnumType.ReadData };  // kvôli rýchlosti treba načítavať  len pri zmene nodu
            Storage.TotalPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),"SetupUniversalStorage");
            Storage.Open();
            Storage.ProfileName = profileName;
        }
        /// <summary>
        /// Calls Storage.Configure with no catch, so calling it before Start throws a
        /// NullReferenceException straight to the caller.
        /// </summary>
        public static void Configure()
        {
            // Nastavenie storage
            Storage.Configure();
        }

        /// <summary>
        /// set index - (param == 0) - start from 0 (cpp default)      
        ///           - (param != 0) - start from 1 (Matlab default)      
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static bool SetIndexFrom(int param = 0)
        {
            if (param == 0)
                indexFromOne = false;
            else
                indexFromOne = true;

            return indexFromOne;
        }

        /// <summary>
        /// Počet pacientov v profile - pred selekciou
        /// Filtrovanie profilom sa robi len na urovni pacienta.
        /// </summary>
        /// <returns></returns>
        public static double GetPrePatientCount()
        {
            try
            {
                // Patients are the direct children of the storage's root node. Before Start,
                // Storage is null and the catch returns -1.
                return Storage.DataNodeRoot.ChildrenCount();
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetPrePatientCount");
                }

                return -1;
            }
        }

        /// <summary>
        /// Dodatocne informacie o pacientoch taketo po selekcii by mohli pochadzat.
        /// Profil ich ale obmedzuje navrchu
        /// </summary>
        /// <param name="indexPatient"></param>
        /// <returns></returns>
        public static PatientInfo GetPrePatientInfo(int indexPatient)
        {
            try
            {
                // The index is 0-based regardless of SetIndexFrom. An out-of-range index, a null
                // child or a child value that is not a DataValueInfoPatient all end in the catch
                // with valid = false.
                var node = Storage.DataNodeRoot.GetChildren()[indexPatient];
                if (node == null) throw new InvalidOperationException();
                DataValueInfoPatient patient = (DataValueInfoPatient)node.Value;

                InfoGroup info = patient.InfoGroups.Get(ConstantItems.Patient.InfoGroups.Basic);

                PatientInfo patientInfo = new PatientInfo();
                patientInfo.valid = true;

                patientInfo.nameFirst = Opravy.GetNameFirst(info);
                patientInfo.nameLast = Opravy.GetNameLast(info);

                return patientInfo;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetPrePatientInfo");
                }

                return new PatientInfo() { valid = false };
            }
        }

        /// <summary>
        /// Index je urceny selekciou. Pomocou neho sa ulozi, na akom pacientovi sa pracuje.
        /// Sme v selekcii.
        /// </summary>
        /// <param name="indexPatient"></param>
        /// <returns></returns>
        public static bool SetPatientActive(int indexPatient)
        {
            try
            {
                // Stores the patient node that GetPreDeviceCount, GetPreDeviceInfo, the
                // SelectDevicesBy calls and SelectDevicesAddByIndex navigate from. The index is
                // 0-based. On failure the node is reset to null, so those calls then report
                // failure instead of reading an earlier patient.
                nodePatient = Storage.DataNodeRoot.GetChildren()[indexPatient];
                if (nodePatient != null) return true;
                return false;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - SetPatientActive");
                }

                nodePatient = null;
                return false;
            }
        }

        /// <summary>
        /// Picks the first patient, in child order, whose names match. A null or whitespace
        /// argument matches any value, so passing both blank selects the first patient. The
        /// comparison is exact and case-sensitive. If nothing matches or an exception occurs, false
        /// is returned and the previously active patient stays in place.
        /// </summary>
        public static bool SetPatientActive(string nameLast, string nameFirst)
        {
            try
            {
                var nodes = Storage.DataNodeRoot.GetChildren();
                foreach (DataNodeBase node in nodes)
                {
                    DataValueInfoPatient patient = (DataValueInfoPatient)node.Value;
                    InfoGroup info = patient.InfoGroups.Get(ConstantItems.Patient.InfoGroups.Basic);

                    PatientInfo patientInfo = new PatientInfo() { valid = true };

                    string nameFirstProtocol = Opravy.GetNameFirst(info);
                    string nameLastProtocol = Opravy.GetNameLast(info);

                    if (((string.IsNullOrWhiteSpace(nameFirst) == true) || (nameFirst == nameFirstProtocol)) &&
                        ((string.IsNullOrWhiteSpace(nameLast) == true) || (nameLast == nameLastProtocol)))
                    {
                        nodePatient = node;// koniec najdeny treba len konkretny DataValueInfoPatient  
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - SetPatientActive");
                }

                return false;
            }
        }

        /// <summary>
        /// Počet devicov podla daného profilu - určené defakto podľa SetPatientActive.
        /// Pred selekciou.
        /// </summary>
        /// <returns></returns>
        public static double GetPreDeviceCount(string nameDevice = null)
        {
            try
            {
                if (nodePatient == null) return -1;

                // Devices sit two levels below the patient: the patient's first child, then that
                // node's first child, whose children are the devices counted here. A missing level
                // ends in the catch and returns -1, the same value as for no active patient.
                var nodesBase = nodePatient.GetChildren();

                var nodesHigh = nodesBase[0].GetChildren();

                return nodesHigh[0].ChildrenCount();
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetPreDeviceCount");
                }

                return -1; // chyba
            }
        }

        /// <summary>
        /// Dodatocne informacie o devicoch.
        /// </summary>
        /// <param name="indexDevice"></param>
        /// <returns></returns>
        public static DeviceInfo GetPreDeviceInfo(int indexDevice)
        {
            try
            {
                if (nodePatient == null) throw new InvalidOperationException();

                var nodesBase = nodePatient.GetChildren();
                var nodesHigh = nodesBase[0].GetChildren();

                // Uses the same two-level walk as GetPreDeviceCount. indexDevice is 0-based
                // regardless of SetIndexFrom, and unlike the SelectDevices calls, the node's Load
                // is not called here.
                var node = nodesHigh[0].GetChildren()[indexDevice];
                DataValueInfoDevice device = (DataValueInfoDevice)node.Value;
                if (device == null) throw new InvalidOperationException();

                DeviceInfo deviceInfo = new DeviceInfo();
                deviceInfo.valid = true;

                // Name and note are looked up separately in the Basic info group. A failure in
                // either lookup leaves only that field empty, and the struct is still returned
                // with valid = true.
                try { deviceInfo.name = device.InfoGroups.GetGroupAndItem<DataValuePrimitiveString>(ConstantItems.Device.InfoGroups.Basic, ConstantItems.Device.InfoGroups.BasicItems.Name).Value; }
                catch { deviceInfo.name = string.Empty; }

                if (device.DateTimeXMLSpecified == true)
                {
                    deviceInfo.time = device.DateTime;
                }

                try { deviceInfo.note = device.InfoGroups.GetGroupAndItem<DataValuePrimitiveString>(ConstantItems.Device.InfoGroups.Basic, ConstantItems.Device.InfoGroups.BasicItems.Note).Value; }
                catch { deviceInfo.note = string.Empty; }

                return deviceInfo;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetPreDeviceInfo");
                }

                return new DeviceInfo() { valid = false };
            }
        }

        /// <summary>
        /// Vyber vsetkych dat danoho profilu deviceName. Dialogovanim s pouzivatelom sa vytvori list devicov.
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        public static double SelectDevicesByUser(string deviceName = null)
        {
            // Storage.DeviceName changes only for a non-blank argument, so null keeps the previous
            // name. The list is cleared before Storage.SelectData runs, and there is no catch
            // here, so an exception reaches the caller with devices left empty. deviceIndex is not
            // reset, so call ToFirst or SetDeviceActive before reading.
            if (string.IsNullOrWhiteSpace(deviceName) == false)
            {
                Storage.DeviceName = deviceName;
            }

            devices.Clear();
            devices.AddRange(Storage.SelectData("Vyber Dat", true));

            return devices.Count;
        }

        /// <summary>
        /// Replaces the device list with the active patient's devices whose node value Name equals
        /// nameDevice exactly, or with all of them when nameDevice is null; an empty string matches
        /// only empty names. Each chosen node is loaded before its value is taken. The field is
        /// swapped only after the loop, so a failure returns -1 and keeps the earlier selection.
        /// </summary>
        public static double SelectDevicesByName(string nameDevice = null)
        {
            try
            {
                if (nodePatient == null) return -1;

                var nodesBase = nodePatient.GetChildren();
                var nodesHigh = nodesBase[0].GetChildren();

                List<DataValueInfoDevice> devicesSelected = new List<DataValueInfoDevice>();

                foreach (DataNodeBase node in nodesHigh[0].GetChildren())
                {
                    if (nameDevice != null)
                    {
                        if (node.Value.Name != nameDevice) continue;
                    }

                    node.Load(); // ak chceme aj preview
                    devicesSelected.Add((DataValueInfoDevice)node.Value);
                }

                devices = devicesSelected;
                return devices.Count;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - SelectDevicesByName");
                }

                return -1;
            }
        }

        /// <summary>
        /// Works like SelectDevicesByName with an extra filter on the note item of the Basic info
        /// group. The cast and note lookup run even when noteIn is null, and an exception there
        /// skips just that device instead of failing the whole call.
        /// </summary>
        public static double SelectDevicesByNameAndNote(string nameDeviceIn = null, string noteIn = null)
        {
            try
            {
                if (nodePatient == null) return -1;

                var nodesBase = nodePatient.GetChildren();
                var nodesHigh = nodesBase[0].GetChildren();

                List<DataValueInfoDevice> devicesSelected = new List<DataValueInfoDevice>();

                foreach (DataNodeBase node in nodesHigh[0].GetChildren())
                {
                    if (nameDeviceIn != null)
                    {
                        if (node.Value.Name != nameDeviceIn) continue;
                    }

                    try
                    {
                        DataValueInfoDevice device = (DataValueInfoDevice)node.Value;
                        DataValuePrimitiveString Note = device.InfoGroups.GetGroupAndItem<DataValuePrimitiveString>(ConstantItems.Device.InfoGroups.Basic, ConstantItems.Device.InfoGroups.BasicItems.Note);

                        // With noteIn set, a device is dropped when the note item is null or its
                        // value differs. For example, noteIn "" keeps only devices whose note
                        // value is exactly empty.
                        if (noteIn != null)
                        {
                            if (Note == null) continue;
                            if (Note.Value != noteIn) continue;
                        }
                    }
                    catch { continue; }

                    node.Load(); // ak chceme aj preview

                    devicesSelected.Add((DataValueInfoDevice)node.Value);
                }

                devices = devicesSelected;
                return devices.Count;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - SelectDevicesByNameAndNote");
                }

                return -1;
            }
        }

        /// <summary>
        /// Empties the list in place but leaves deviceIndex unchanged, so the getters keyed on it
        /// return failure values until the list is filled again.
        /// </summary>
        public static void SelectDevicesClear()
        {
            devices.Clear();
        }

        /// <summary>
        /// Appends to the current selection without a duplicate check, so adding the same index
        /// twice lists that device twice. The index is always 0-based.
        /// </summary>
        public static bool SelectDevicesAddByIndex(int indexDevice)
        {
            try
            {
                if (nodePatient == null) return false;

                var nodesBase = nodePatient.GetChildren();
                var nodesHigh = nodesBase[0].GetChildren();

                // The cast to ushort wraps in an unchecked context, so -1 reaches GetChild as
                // 65535.
                var node = nodesHigh[0].GetChild((ushort)indexDevice);

                node.Load(); // ak chceme aj preview
                devices.Add((DataValueInfoDevice)node.Value);
                return true;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - SelectDevicesAddByIndex");
                }

                return false;
            }
        }

        public static double GetDevicesCount()
        {
            // Counts the selection, not the patient's devices. This method never returns -1; an
            // empty selection gives 0.
            if (devices == null) return 0;
            else return devices.Count;
        }

        /// <summary>
        /// Dodatocne informacie o devicoch
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static DeviceInfo GetDeviceInfo(int index = -1)
        {
            try
            {
                // A negative index, such as the default -1, means the current deviceIndex, used as
                // stored without the from-one shift. A non-negative index is shifted when
                // indexFromOne is set. With indexFromOne, 0 becomes -1, the list indexer throws,
                // and valid = false is returned.
                if (index < 0)
                {
                    index = deviceIndex;
                }
                else
                {
                    if (indexFromOne == true) index--;
                }

                if ((devices == null) || (index >= devices.Count)) throw new InvalidOperationException();

                DeviceInfo deviceInfo = new DeviceInfo();

                // The name comes from the device value's Name, not from the Basic info group that
                // GetPreDeviceInfo reads.
                deviceInfo.name = devices[index].Name;

                deviceInfo.valid = true;

                if (devices[index].DateTimeXMLSpecified == true)
                {
                    deviceInfo.time = devices[index].DateTime;
                }

                // A lookup failure gives an empty note.
                try { deviceInfo.note = devices[index].InfoGroups.GetGroupAndItem<DataValuePrimitiveString>(ConstantItems.Device.InfoGroups.Basic, ConstantItems.Device.InfoGroups.BasicItems.Note).Value; }
                catch { deviceInfo.note = string.Empty; }

                return deviceInfo;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetDeviceInfo");
                }

                return new DeviceInfo() { valid = false };
            }
        }

        /// <summary>
        /// Nastavi index aktualneho devicu na selektovanom DeviceList. Podla toho sa da pri dlhsom cykli po zvoleni devicov volat kazde data zvlast
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool SetDeviceActive(int index)
        {
            // Stores a 0-based position in the selected list. Example with indexFromOne and three
            // devices: 3 becomes 2 and is accepted, while 0 becomes -1 and is rejected with false,
            // leaving deviceIndex unchanged.
            if (indexFromOne == true) index--;

            if ((devices == null) || (devices.Count == 0) || (index < 0) || (index >= devices.Count))
            {
                return false;
            }

            deviceIndex = index;
            return true;
        }

        public static void ToFirst()
        {
            // Resets without looking at the list, so with an empty selection the getters that use
            // deviceIndex still fail.
            deviceIndex = 0;
        }

        public static bool ToNext()
        {
            // Advances before comparing, so ToFirst followed by a do-while on ToNext visits each
            // device once. With three devices it returns true at positions 1 and 2 and false at 3.
            // deviceIndex then equals the count, and the device getters return failure values
            // until ToFirst or SetDeviceActive.
            if (++deviceIndex < devices.Count)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static double GetSetCount()
        {
            try
            {
                // Counts the current device's ItemsAllBase entries. A deviceIndex outside the list
                // throws and gives -1.
                return devices[deviceIndex].ItemsAllBase.Length;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetSetCount");
                }

                return -1;
            }
        }

        public static string[] GetSetNames()
        {
            try
            {
                List<string> setNames = new List<string>();

                // Each entry of Items.All is cast to DataValueInfoSet. An entry of another type
                // throws, and the whole result becomes null.
                foreach (DataValueInfoSet set in devices[deviceIndex].Items.All)
                {
                    setNames.Add(set.Name);
                }

                return setNames.ToArray();
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetSetNames");
                }

                return null;
            }
        }

        public static string GetSetName(int indexSet)
        {
            // Shifted once by indexFromOne, then used as a position in the current device's Items.
            if (indexFromOne == true) indexSet--;

            try
            {
                return devices[deviceIndex].Items[indexSet].Name;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetSetName");
                }

                return null;
            }
        }

        public static double GetListCount(object identSet)
        {
            try
            {
                // GetSetInternal returns null instead of throwing, so a bad identSet makes
                // set.ItemsAllBase throw and this catch return -1. With ShowExceptions, both
                // catches show a message.
                DataValueInfoSet set = GetSetInternal(identSet);
                return set.ItemsAllBase.Length;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetListCount");
                }

                return -1;
            }
        }

        public static string[] GetListNames(object identSet)
        {
            try
            {
                DataValueInfoSet set = GetSetInternal(identSet);

                List<string> listNames = new List<string>();
                // Entries are cast to DataValueInfoList, the same way GetSetNames casts sets.
                foreach (DataValueInfoList list in set.Items.All)
                {
                    listNames.Add(list.Name);
                }

                return listNames.ToArray();
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetListNames");
                }

                return null;
            }
        }

        public static string GetListName(object identSet, int indexList)
        {
            try
            {
                // Only the list index is shifted here; a double identSet is shifted separately
                // inside GetSetInternal, so each coordinate is adjusted exactly once.
                if (indexFromOne == true) indexList--;

                DataValueInfoSet set = GetSetInternal(identSet);
                return set.Items[indexList].Name;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetListName");
                }

                return null;
            }
        }

        public static double GetItemsCount(object identSet, object identList)
        {
            try
            {
                DataValueInfoSet set = GetSetInternal(identSet);

                // Counts the list's own entries, which is what GetDataCount also returns when
                // identItems is not valid.
                DataValueInfoList list = GetListInternal(set, identList);

                return list.ItemsAllBase.Length;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetItemsCount");
                }

                return -1;
            }
        }

        public static string[] GetItemsNames(object identSet, object identList)
        {
            try
            {
                DataValueInfoSet set = GetSetInternal(identSet);

                DataValueInfoList list = GetListInternal(set, identList);

                List<string> itemNames = new List<string>();

                foreach (DataValueExtBase item in list.ItemsAllBase)
                {
                    itemNames.Add(item.Name);
                }

                return itemNames.ToArray();
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetItemsNames");
                }

                return null;
            }
        }

        public static string GetItemsName(object identSet, object identList, int indexItems)
        {
            try
            {
                // indexItems is a plain int position, so it is only shifted by indexFromOne and
                // never looked up as a name.
                if (indexFromOne == true) indexItems--;

                DataValueInfoSet set = GetSetInternal(identSet);

                DataValueInfoList list = GetListInternal(set, identList);

                return list.Items[indexItems].Name; // podmienka tu je... inak nie je generic type ...
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetItemsName");
                }

                return null;
            }
        }

        public static double GetDataCount(object identSet, object identList)
        {
            // Forwards with identItems null, which IsIdentValid rejects, so the count comes from
            // the list directly.
            return GetDataCount(identSet, identList, null);
        }

        public static double GetDataCount(object identSet, object identList, object identItems = null)
        {
            try
            {
                DataValueInfoSet set = GetSetInternal(identSet);

                DataValueInfoList list = GetListInternal(set, identList);

                // odlisne 
                if (IsIdentValid(identItems) == false)
                {
                    // identItems counts as absent when it is null, a blank string, a negative
                    // double or any other type, such as an int. For example, -1.0 counts the
                    // list's own entries, while 2.0 counts the entries inside the list's third
                    // entry (the second with indexFromOne), which must be a DataValueInfoItems.
                    return list.ItemsAllBase.Length;
                }
                else
                {
                    DataValueInfoItems items = GetItemsInternal(list, identItems);

                    return items.ItemsAllBase.Length;
                }
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetDataCount");
                }

                return -1;
            }
        }

        public static string[] GetDataNames(object identSet, object identList)
        {
            return GetDataNames(identSet, identList, null);
        }

        public static string[] GetDataNames(object identSet, object identList, object identItems = null)
        {
            try
            {
                DataValueInfoSet set = GetSetInternal(identSet);

                DataValueInfoList list = GetListInternal(set, identList);

                List<string> itemNames = new List<string>();

                // Makes the same choice as GetDataCount: the names of the list's entries, or the
                // names of the entries inside the chosen DataValueInfoItems.
                if (IsIdentValid(identItems) == false)
                {
                    foreach (DataValueExtBase item in list.ItemsAllBase)
                    {
                        itemNames.Add(item.Name);
                    }
                }
                else
                {
                    DataValueInfoItems items = GetItemsInternal(list, identItems);
                    foreach (DataValueExtBase item in items.ItemsAllBase)
                    {
                        itemNames.Add(item.Name);
                    }
                }

                return itemNames.ToArray();
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetDataNames");
                }

                return null;
            }
        }

        public static string GetDataName(object identSet, object identList, int indexData = -1)
        {
            return GetDataName(identSet, identList, null, indexData);
        }

        public static string GetDataName(object identSet, object identList, object identItems, int indexData = -1)
        {
            try
            {
                // indexData is shifted here, while a double identItems is shifted inside
                // GetItemsInternal.
                if (indexFromOne == true) indexData--;

                DataValueInfoSet set = GetSetInternal(identSet);

                DataValueInfoList list = GetListInternal(set, identList);

                // odlisne 
                if (IsIdentValid(identItems) == false)
                {
                    return list.Items[indexData].Name;
                }
                else
                {
                    DataValueInfoItems items = GetItemsInternal(list, identItems);

                    return items.Items[indexData].Name;
                }
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetDataName");
                }

                return null;
            }
        }

        public static DataInfo GetDataInfo(object identSet, object identList, object identData)
        {
            return GetDataInfo(identSet, identList, null, identData);
        }

        public static DataInfo GetDataInfo(object identSet, object identList, object identItems, object identData)
        {
            try
            {
                // GetDataInternal turns each failure into null, and this line converts that null
                // into an exception so the catch returns valid = false.
                DataValueExtBase data = GetDataInternal(identSet, identList, identItems, identData);
                if (data == null) throw new InvalidOperationException();

                DataInfo dataInfo = new DataInfo();
                dataInfo.name = data.Name;
                dataInfo.time = data.DateTime;

                dataInfo.valid = true;

                return dataInfo;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetDataInfo");
                }

                return new DataInfo() { valid = false };
            }
        }

        /// <summary>
        /// Vracia hodnotu ulozenu v konkretnom DataValue.
        /// </summary>
        /// <param name="identSet"></param>
        /// <param name="identList"></param>
        /// <param name="identData"></param>
        /// <returns></returns>
        public static object GetDataValue(object identSet, object identList, object identData)
        {
            return GetDataValue(identSet, identList, null, identData);
        }

        public static object GetDataValue(object identSet, object identList, object identItems, object identData)
        {
            try
            {
                DataValueExtBase data = GetDataInternal(identSet, identList, identItems, identData);

                object valueToMatlab = null;

                // Unlike GetDataInfo, a missing value is not an error here: null is returned
                // without a message from this method. A found value passes through ConverToMatlab,
                // and that result is returned as is.
                if (data != null)
                {
                    valueToMatlab = ConverToMatlab(data);
                }

                return valueToMatlab;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetDataValue");
                }

                return null;
            }
        }

        private static bool IsIdentIndex(object ident)
        {
            // Only a boxed double counts as a position. An int such as 1 goes to the name path and
            // is looked up as the name "1".
            if (ident is double) return true;
            return false;
        }

        private static bool IsIdentValid(object ident)
        {
            // Used only to decide whether identItems was given. It accepts a non-blank string or a
            // double of at least 0. With indexFromOne, 0.0 passes this check and is then shifted
            // to -1 in GetItemsInternal.
            if (ident == null) return false;
            if (ident is string && string.IsNullOrWhiteSpace((string)ident) == false) return true;
            if (ident is double && ((double)ident) >= 0) return true;

            return false;
        }

        private static DataValueInfoSet GetSetInternal(object ident)
        {
            try
            {
                if (IsIdentIndex(ident) == true)
                {
                    // The int cast truncates toward zero, so 2.7 becomes 2, and then indexFromOne
                    // shifts it before it is used as a position in the current device's Items. Any
                    // other ident goes through ToString to the name indexer. Any failure returns
                    // null, including a null ident, whose ToString throws.
                    double doubleIndex = (double)ident;
                    int index = (int)doubleIndex;
                    if (indexFromOne == true) index--;
                    return devices[deviceIndex].Items[index];
                }
                else
                {
                    return devices[deviceIndex].Items[ident.ToString()];
                }
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetSetInternal");
                }

                return null;
            }
        }

        private static DataValueInfoList GetListInternal(DataValueInfoSet set, object ident)
        {
            try
            {
                // Resolves the ident the same way as GetSetInternal, but within the given set. A
                // null set makes set.Items throw, and null is returned.
                if (IsIdentIndex(ident) == true)
                {
                    double doubleIndex = (double)ident;
                    int index = (int)doubleIndex;
                    if (indexFromOne == true) index--;
                    return set.Items[index];
                }
                else
                {
                    return set.Items[ident.ToString()];
                }
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetListInternal");
                }

                return null;
            }
        }

        private static DataValueInfoItems GetItemsInternal(DataValueInfoList list, object identItems)
        {
            try
            {
                // Resolves like the other helpers, then casts the list entry to
                // DataValueInfoItems. An entry of another type throws InvalidCastException, and
                // null is returned.
                if (IsIdentIndex(identItems) == true)
                {
                    double doubleIndex = (double)identItems;
                    int index = (int)doubleIndex;
                    if (indexFromOne == true) index--;
                    return (DataValueInfoItems)list.Items[index];
                }
                else
                {
                    return (DataValueInfoItems)list.Items[identItems.ToString()];
                }
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetItemsInternal");
                }

                return null;
            }
        }

        private static DataValueExtBase GetDataInternal(object identSet, object identList, object identItems, object identData)
        {
            try
            {
                // Chains the set and list helpers. Because they return null instead of throwing, a
                // bad set or list surfaces below as a NullReferenceException, so one failure can
                // show two message boxes.
                DataValueInfoSet set = GetSetInternal(identSet);

                DataValueInfoList list = GetListInternal(set, identList);

                DataValueExtBase data = null;

                // odlisne 
                if (IsIdentValid(identItems) == false)
                {
                    // identData follows the same double-or-name rule. It is resolved in the list
                    // itself, or inside the chosen DataValueInfoItems when identItems is valid.
                    if (IsIdentIndex(identData) == true)
                    {
                        double doubleIndex = (double)identData;
                        int index = (int)doubleIndex;
                        if (indexFromOne == true) index--;
                        data = list.Items[index];
                    }
                    else
                    {
                        data = list.Items[identData.ToString()];
                    }
                }
                else
                {
                    DataValueInfoItems items = GetItemsInternal(list, identItems);

                    if (IsIdentIndex(identData) == true)
                    {
                        double doubleIndex = (double)identData;
                        int index = (int)doubleIndex;
                        if (indexFromOne == true) index--;
                        data = items.Items[index];
                    }
                    else
                    {
                        data = items.Items[identData.ToString()];
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                if (ShowExceptions == true)
                {
                    System.Windows.MessageBox.Show(ex.ToString(), "Matlab - GetDataInternal");
                }

                return null;
            }
        }

        /// <summary>
        /// Runs the calls in their expected order with 0-based indexes: count and inspect patients,
        /// activate patient 0, inspect its devices, select by name and note, read each selected
        /// device's info, activate device 0, then fetch two data values from set 0, list 0. A
        /// failed selection returns -1, which leaves the loop empty.
        /// </summary>
        public static void Test()
        {
            double a = GetPrePatientCount();

            PatientInfo patientInfo = GetPrePatientInfo(0);

            bool b = SetPatientActive(0);

            double c1 = GetPreDeviceCount();

            DeviceInfo deviceInfo = GetPreDeviceInfo(0);

            int n = (int)SelectDevicesByNameAndNote("Bota", "bbbbb");

            DeviceInfo deviceInfo1;

            for (int ii = 0; ii < n; ii++)
            {
                deviceInfo1 = GetDeviceInfo(ii);
            }


            b = SetDeviceActive(0);

            double[,] data;

            // The three-argument overload leaves identItems null, so the name is looked up in the
            // list itself. The cast throws InvalidCastException when the converted value is not a
            // double[,], and Test has no catch.
            data = (double[,])GetDataValue(0d, 0.0, "AccelGyroMag");

            double[,] pressure = (double[,])GetDataValue(0d, 0.0, "Pressure");
        }

        /// <summary>
        /// Created by Start and null before it. The fields below hold the rest of the shared state:
        /// the selected device list, a 0-based position in it that no selection call resets, the
        /// active patient node set by SetPatientActive, and the indexing flag set by SetIndexFrom.
        /// </summary>
        private static StorageMain Storage = null;

        /// <summary>
        /// aktualne devicy.
        /// </summary>
        static private List<DataValueInfoDevice> devices = new List<DataValueInfoDevice>();

        /// <summary>
        /// automat
        /// </summary>
        static private int deviceIndex = 0;

        /// <summary>
        /// esit je konkretny Patient... kvoli filtrum!!! 
        /// </summary>
        static private DataNodeBase nodePatient = null;

        /// <summary>
        /// U matlapu treba indexovat od 1.
        /// </summary>
        static private bool indexFromOne = false;
    }
}

/*
 * Drives one measurement run by building a device value that holds sets, each set holding one list
 * per name registered through the constructor or AddListNames. Start creates a fresh device.
 * AddSet appends a set with a new list for each registered name and points listNamesToLists at
 * those lists, and the AddValueToList methods then write into them. FromDevice and ActualSet reuse
 * the same binding to show an existing device, so the getters read from whichever set is current.
 * Several accessors catch every exception and return null or 0, so a missing list, a bad index or
 * a call before Start looks like an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniversalDataV4.Items;
using UniversalDataV4.PersonalInfo;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.ValuesItems;

namespace UniversalDataV4.Measure
{
    public class MeasureData
    {
        //
        //
        //           Rozhran
        //
        //
        public bool Finished
        {
            get { return finished; }
            set { finished = value; }
        }

        public int Count
        {
            get { return measureCount; }
            set { measureCount = value; }
        }

        /// <summary>
        /// True while fewer sets were added than the target in Count; e.g. with Count 3, two AddSet
        /// calls leave it true and a third makes it false.
        /// </summary>
        public bool HesNext
        {
            get { return measureActual < measureCount; }
        }

        public int MeasureActual
        {
            get { return measureActual; }
        }

        /// <summary>
        /// Counts the sets actually in the device, unlike Count, which is the caller's target; it
        /// throws while there is no device.
        /// </summary>
        public int MeasureCount
        {
            get { return device.Items.Count; }
        }

        
        protected string deviceName = string.Empty;

        protected DataValueInfoDevice device = null;
        protected DataValueInfoSet setActual = null;
        /// <summary>
        /// Maps each registered list name to the same-named list in the current set; the value is
        /// null until AddSet or ActualSet binds it.
        /// </summary>
        protected Dictionary<string,DataValueInfoList> listNamesToLists = new Dictionary<string,DataValueInfoList>();

        /// <summary>
        /// Number of sets added since Start, or the index last chosen by ActualSet.
        /// </summary>
        protected int measureActual = 0;
        /// <summary>
        /// Target number of sets, read and written through Count and compared in HesNext.
        /// </summary>
        protected int measureCount = 1;

        public System.DateTime timeStart = DateTime.Now;

        protected bool finished = false;

        public UserInfo userInfo = null;
        public SupVisionInfo supVision = null;

        public MeasureData()
        {
        }

        public MeasureData(string deviceName)
        {
            this.deviceName = deviceName;
        }

        /// <summary>
        /// Konstruktor s inicializaci polozkou menerni
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="dataListNames"></param>
        public MeasureData(string deviceName, params string[] dataListNames)
        {
            this.deviceName = deviceName;

            AddListNames(dataListNames);
        }

        //
        //         Nastaveni menici polozky na prezentaci jiz provedeneho mereni
        //         (na jeho vizualizaci)
        //

        public void FromDevice(DataValueInfoDevice deviceIn)
        {
            // Takes an existing device for viewing: marks the run finished and binds set 0 and its
            // lists through ActualSet.
            device = deviceIn;
            deviceName = deviceIn.Name;
            Finished = true;
            measureActual = 0;
            setActual = ActualSet(0);
        }

        public void AddListNames(params string[] listNames)
        {
            if(listNames != null)
            {
                // Dictionary.Add throws on a name that is already registered, so each name can be
                // registered only once; a name added after sets exist stays unbound until the next
                // AddSet or ActualSet.
                listNames.ToList().ForEach(listName => listNamesToLists.Add(listName, null));
            }
        }

        public void ClearListNames()
        {
            listNamesToLists.Clear();
        }

        /// <summary>
        /// Starts a fresh device value, dropping sets from an earlier run and the bindings to them.
        /// </summary>
        public void Start()
        {
            device = new DataValueInfoDevice(deviceName) { DateTime = DateTime.Now };
            setActual = null;
            measureActual = 0;
            // ToList iterates a copy of the pairs, so the loop can assign into the dictionary
            // while it walks it.
            listNamesToLists.ToList().ForEach(key => listNamesToLists[key.Key] = null);

            Finished = false;
        }

        public void End()
        {
        }

        /// <summary>
        /// Clears the finished flag and the user and supervision info but keeps the device and its
        /// sets; DataReset drops the device instead.
        /// </summary>
        public void Reset()
        {
            finished = false;

            userInfo = null;
            supVision = null;
        }

        public void DataReset()
        {
            finished = false;

            device = null;
        }

        //
        //          Potrebna informace pro otevreni databze
        //
        public DateTime TimeStart
        {
            get { return timeStart; }
            set { timeStart = value; }
        }

        public DataValueInfoDevice Device
        {
            get { return device; }
        }

        /// <summary>
        /// Nastaveni skupiny s dodatecnymi informacemi z mereni
        /// </summary>
        /// <param name="infoGroupName"></param>
        /// <param name="dataValueExtBase"></param>

        public void DeviceAddInfoGroupItem(string infoGroupName, DataValueExtBase dataValueExtBase)
        {
            // Creates the named group on first use, so repeated calls with one name add to the
            // same group; a device from Start or FromDevice must exist.
            InfGroups.InfoGroup infGroup = device.InfoGroups.GetOrCreate(infoGroupName);
            infGroup.Items.Add(dataValueExtBase);
        }

        public T DeviceAddInfoGroupItem<T>(string infoGroupName, string dataValueName) where T:DataValueExtBase,new()
        {
            // Returns the group's existing item of that name cast to T, or creates and adds one.
            InfGroups.InfoGroup infGroup = device.InfoGroups.GetOrCreate(infoGroupName);
            return infGroup.Items.GetOrCreate<T>(dataValueName);
        }

        /// <summary>
        /// Appends a set, gives it one new list per registered name stamped with the current time,
        /// rebinds the names to those lists and counts the set; e.g. names A and B right after
        /// Start produce a set with lists A and B, and measureActual goes from 0 to 1.
        /// </summary>
        public DataValueInfoSet AddSet(string ident)
        {
            setActual = device.Items.Add(new DataValueInfoSet(ident));

            listNamesToLists.ToList().ForEach(key => listNamesToLists[key.Key] = setActual.Items.Add(new DataValueInfoList(key.Key) { DateTime = DateTime.Now }));

            measureActual++;

            return setActual;
        }

        /// <summary>
        /// Makes the set at index current without adding anything: measureActual becomes the index,
        /// and each registered name is rebound to that set's list of the same name.
        /// </summary>
        public DataValueInfoSet ActualSet(int index)
        {
            measureActual = index;

            setActual = device.Items[index];

            listNamesToLists.ToList().ForEach(key => listNamesToLists[key.Key] = setActual.Items[key.Key]);

            return setActual;
        }

        /// <summary>
        /// Returns null only when there is no device; an index outside All throws
        /// IndexOutOfRangeException.
        /// </summary>
        public DataValueInfoSet GetSet(int number)
        {
            if (device != null)
            {
                return device.Items.All[number];
            }

            return null;
        }

        /// <summary>
        /// Also moves the current set and the list targets to the new last one; when none is left
        /// the list targets are cleared and the current set keeps pointing at the removed set.
        /// </summary>
        public void RemoveLastSet()
        {
            if (device != null)
            {
                if(device.Items.Count > 0)
                {
                    DataValueInfoSet dataValueSet = device.Items[device.Items.Count-1];

                    device.Items.Remove(dataValueSet);

                    if(device.Items.Count > 0)
                    {
                        setActual = device.Items[device.Items.Count-1];
                    }

                    // measureActual is left as it was, so HesNext still counts the removed set.
                    listNamesToLists.ToList().ForEach(key => listNamesToLists[key.Key] = device.Items.Count > 0 ? setActual.Items[key.Key] : null);
                }
            }
        }

        public DataValueInfoSet[] GetSetAll()
        {
            return device.Items.All;
        }

        /// <summary>
        /// The catch turns a missing device into 0.
        /// </summary>
        public int SetCount
        {
            get
            {
                try
                {
                    return device.Items.Count;
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Adds the list to the current set only and does not register it in listNamesToLists, so
        /// the AddValueToList methods cannot reach it.
        /// </summary>
        public DataValueInfoList AddList(string listName)
        {
            return setActual.Items.Add(listName);
        }

        /// <summary>
        /// Returns null when the current set or the list is missing, because every exception is
        /// caught.
        /// </summary>
        public DataValueInfoList GetList(string listName)
        {
            try
            {
                return setActual.Items[listName];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Prida hodnotu do ocekavaného seznamu, pokud tento seznam není v setu ak
        /// skutečnému měření nalezn, tak se tento seznam přidá
        /// </summary>
        /// <param name="listName"></param>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public DataValueExtBase AddValueToList(string listName, DataValueExtBase dataValue)
        {
            // Writes into the list bound to the registered name; an unregistered or unbound name
            // returns null and adds nothing.
            try
            {
                return listNamesToLists[listName].Items.Add(dataValue);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Prida hodnotu do ocekavaného seznamu, pokud tento seznam není v setu ak
        /// skutečnému měření nalezn, tak se tento seznam přidá
        /// </summary>
        /// <param name="listName"></param>
        /// <param name="valueName"></param>
        /// 
        /// <returns></returns>
        public T AddValueToList<T>(string listName, string valueName) where T:DataValueExtBase,new()
        {
            try
            {
                // Creates a T named valueName and adds it to the bound list; an unregistered or
                // unbound name returns null.
                ItemsExt items = listNamesToLists[listName].Items;
                T dataValueExtBase = new T();

                dataValueExtBase.Name = valueName;

                return (T)items.Add(dataValueExtBase);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Poskytne hodnotu z oceakavaného seznamu,
        /// Pokud neni v skutečném realného měření nalezn, neni vrácena hodnota
        /// </summary>
        /// <param name="listName"></param>
        /// <param name="dataIndex"></param>
        /// <returns></returns>
        public DataValueExtBase GetValueFromList(string listName, int dataIndex = 0)
        {
            try
            {
                // Reads from the current set by list name, so it also finds lists added with
                // AddList; any missing set, list or index gives null.
                return setActual.Items[listName].Items[dataIndex];
            }
            catch
            {
                return null;
            }
        }

        public T GetValueFromList<T>(string listName, int dataIndex = 0) where T : DataValueExtBase
        {
            try
            {
                // A value of a different type also gives null, because the failed cast is caught.
                return (T)setActual.Items[listName].Items[dataIndex];
            }
            catch
            {
                return null;
            }
        }

        public T GetValueFromList<T>(string listName, string valueName) where T:DataValueExtBase
        {
            try
            {
                // Looks the value up by name instead of by position, with the same null results.
                return (T)setActual.Items[listName].Items[valueName];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike the getters, this throws when the list, the index or the item type does not
        /// match.
        /// </summary>
        public void AddItemTimeSpanValue(string listName, int dataIndex, ItemTimeSpanValueBase itemTimeSpanBase)
        {
            ((DataValueItemsTimeSpanValueBase)setActual.Items[listName].Items[dataIndex]).AddValue(itemTimeSpanBase);
        }

        /// <summary>
        ///  Pobrani informaci o uzivateli
        /// </summary>
        /// <param name="patientUser"></param>
        public void UserFromPatient(DataValueInfoPatient patientUser)
        {
            // Reuses an existing UserInfo after clearing it, so holders of that same object see
            // the new patient data.
            if (userInfo == null)
            {
                userInfo = new UserInfo();
            } else
            {
                userInfo.Clear();
            }

            userInfo.FromPatientInfo(patientUser);
        }


        /// <summary>
        /// Pobrani info pro kontrolu mereni 
        /// </summary>
        public void SupVisionFromDevice(DataValueInfoDevice deviceSupVision)
        {
            // Clears and refills an existing SupVisionInfo in place, or creates one if there is
            // none.
            if (supVision == null)
            {
                supVision = new SupVisionInfo();
            }
            else
            {
                supVision.Clear();
            }

            supVision.FromDeviceInfo(deviceSupVision);
        }


        /// <summary>
        /// Pridani stavu celkoveho hodnoceni subjektu
        /// </summary>
        /// <param name="level"></param>
        /// <param name="score"></param>
        public void AddGlobalEvaluation(int level, double score)
        {
        }

    }
}

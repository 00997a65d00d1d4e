/*
 * Keeps named groups of data values in a dictionary keyed by name, and tracks whether anything in
 * them changed. The Add and AddRange methods never replace an existing name: they return null or
 * skip it. Each successful add or remove sets the collection's own change flag. The Change getter
 * combines that flag with every group's Change, and the setter pushes one value down to all
 * groups. InfoGroup holds its values in an ItemsExt and is dirty when its own flag or any item's
 * ChangeData is set. InfoGroupsXML exposes the groups as an array for XML serialization.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UniversalDataV4.Constants;
using UniversalDataV4.Items;
using UniversalDataV4.ValuesInfos;

namespace UniversalDataV4.InfGroups
{
    [XmlRoot("InfoGroups")]
    public class InfoGroups : Values.DataValueBase
    {
        /// <summary>
        /// Maps a group name to its group; keys are taken from each group's Name when it is
        /// inserted.
        /// </summary>
        protected Dictionary<string, InfoGroup> infoGroups = new Dictionary<string, InfoGroup>();

        public InfoGroups()
        {

        }

        public int Count
        {
            get { return infoGroups.Count; }
        }

        /// <summary>
        /// Sums item counts over all groups; e.g. groups holding 2 and 3 items give 5, while Count
        /// gives 2.
        /// </summary>
        public int CountTotal
        {
            get
            {
                int count = 0;

                foreach(InfoGroup infoGroup in infoGroups.Values)
                {
                    count += infoGroup.Items.Count;
                }

                return count;
            }
        }

        /// <summary>
        /// Returns the existing group if the name is present and leaves the change flag untouched;
        /// otherwise it creates the group and marks the collection changed.
        /// </summary>
        public InfoGroup GetOrCreate(string name)
        {
            if(!infoGroups.ContainsKey(name))
            {
                InfoGroup infoGroup = new InfoGroup(name);
                infoGroups.Add(infoGroup.Name,infoGroup);
                change = true;
            }

            return infoGroups[name];
        }

        /// <summary>
        /// Returns null instead of replacing when the name is taken, so null means nothing was
        /// added.
        /// </summary>
        public InfoGroup Add(string name)
        {
            if (infoGroups.ContainsKey(name)) return null;

            InfoGroup infoGroup = new InfoGroup(name);
            infoGroups.Add(infoGroup.Name,infoGroup);
            change = true;

            return infoGroup;
        }

        /// <summary>
        /// Stores the passed instance itself; a null group, a null name or a taken name yields
        /// null.
        /// </summary>
        public InfoGroup Add(InfoGroup infoGroupIn)
        {
            if (infoGroupIn == null) return null;
            if (infoGroupIn.Name == null || infoGroups.ContainsKey(infoGroupIn.Name)) return null;

            infoGroups.Add(infoGroupIn.Name,infoGroupIn);
            change = true;
            return infoGroupIn;
        }

        /// <summary>
        /// Skips names already present and still returns true; only a null array gives false.
        /// </summary>
        public bool AddRange(InfoGroup[] infoGroupsIn)
        {
            if (infoGroupsIn == null) return false;

            foreach(InfoGroup infoGroupIn in infoGroupsIn)
            {
                if(infoGroups.ContainsKey(infoGroupIn.Name))
                {
                    continue;
                }

                infoGroups.Add(infoGroupIn.Name,infoGroupIn);
                change = true;
            }

            return true;
        }

        /// <summary>
        /// Like Add, but stores the result of InfoGroup.Copy, so the collection holds a different
        /// group instance than the argument.
        /// </summary>
        public InfoGroup AddByCopy(InfoGroup infoGroupIn)
        {
            if (infoGroups.ContainsKey(infoGroupIn.Name)) return null;

            InfoGroup infoGroup = infoGroupIn.Copy();

            infoGroups.Add(infoGroup.Name,infoGroup);
            change = true;

            return infoGroup;
        }

        /// <summary>
        /// Copies in each group whose name is not yet present; returns true whether or not anything
        /// was added.
        /// </summary>
        public bool AddRangeByCopy(IList<InfoGroup> infoGroupsIn)
        {
            foreach (InfoGroup infoGroupIn in infoGroupsIn)
            {
                if (infoGroups.ContainsKey(infoGroupIn.Name))
                {
                    continue;
                }

                InfoGroup infoGroup = infoGroupIn.Copy();

                infoGroups.Add(infoGroup.Name, infoGroup);
                change = true;
            }

            return true;
        }

        public InfoGroup Get(string name)
        {
            if(!infoGroups.ContainsKey(name))    return null;

            return infoGroups[name];
        }

        /// <summary>
        /// Returns null when there are no groups, the group is missing or it is empty; otherwise it
        /// delegates to ItemsExt.Get, which casts the found item to T.
        /// </summary>
        public T GetGroupAndItem<T>(string nameGroup, string nameItem) where T : Values.DataValueExtBase, new()
        {
            if (infoGroups.Count == 0) return null;
           
            InfoGroup infoGroup = Get(nameGroup);
            if (infoGroup == null || infoGroup.Items.Count == 0)   return null;

            return infoGroup.Items.Get<T>(nameItem);
        }

        /// <summary>
        /// Returns a new array of the groups; changing the array does not change the collection.
        /// </summary>
        public InfoGroup[] GetAll()
        {
            InfoGroup[] infoGroupsAll = new InfoGroup[infoGroups.Values.Count];
            infoGroups.Values.CopyTo(infoGroupsAll,0);

            return infoGroupsAll;
        }
        /// <summary>
        /// Dostane pole jmen zaznamu
        /// </summary>
        /// <returns></returns>
        public string[] GetInfoGroupsNames()
        {
            string[] names = new string[infoGroups.Count];
            infoGroups.Keys.CopyTo(names,0);

            return names;
        }

        /// <summary>
        /// Marks the collection changed only when a group was actually removed.
        /// </summary>
        public bool Remove(string name)
        {
            if (!infoGroups.ContainsKey(name)) return false;

            infoGroups.Remove(name);
            change = true;
            return true;
        }

        /// <summary>
        /// Sets the change flag and returns true even if the collection was already empty.
        /// </summary>
        public bool RemoveAll()
        {
            infoGroups.Clear();
            change = true;
            return true;
        }

        /// <summary>
        /// Dirty when the collection's own flag or any group's Change is set; setting it writes the
        /// same value to the collection and to every group, and through them to every item.
        /// </summary>
        public bool Change
        {
            get
            {
                bool ch = change;

                foreach(InfoGroup infoGroup in GetAll())
                {
                    ch |= infoGroup.Change;
                }

                return ch;
            }
            set
            {
                change = value;

                foreach(InfoGroup infoGroup in GetAll())
                {
                    infoGroup.Change = value;
                }
            }
        }

        /// <summary>
        /// The setter assigns by name, so a group whose name already exists replaces the stored
        /// one, and no change flag is set.
        /// </summary>
        public InfoGroup[] InfoGroupsXML
        {
            get { return infoGroups.Values.ToArray(); }
            set
            {
                foreach (InfoGroup infoGroupIn in value)
                {
                    infoGroups[infoGroupIn.Name] = infoGroupIn;
                }
            }
        }
    }

    /// <summary>
    /// A named group whose data type is Inf; its values live in an ItemsExt.
    /// </summary>
    [XmlRoot("InfoGroup")]
    public class InfoGroup : DataValueHighBase
    {
        protected ItemsExt items = new ItemsExt();

        public InfoGroup() : base(ConstantTypes.EnumDataValueType.Inf)
        {

        }

        public InfoGroup(string name) : base(ConstantTypes.EnumDataValueType.Inf,name)
        {

        }

        /// <summary>
        /// Builds a new group with the same name, holding the Clone result of each item in the
        /// original order.
        /// </summary>
        public InfoGroup Copy()
        {
            InfoGroup infoGroup = new InfoGroup(name);

            foreach(Values.DataValueExtBase dataValue in items.All)
            {
                infoGroup.Items.Add(dataValue.Clone());
            }

            return infoGroup;
        }

        [XmlIgnore]
        public ItemsExt Items
        {
            get { return items; }
        }

        /// <summary>
        /// Hidden from XML here; reads and writes pass straight through to the ItemsExt's AllBase.
        /// </summary>
        [XmlIgnore]
        public override Values.DataValueExtBase[] ItemsAllBase
        {
            get
            {
                return items.AllBase;
            }

            set
            {
                items.AllBase = value;
            }
        }

        /// <summary>
        /// Hides the base Change: the group is dirty when its own flag or any item's ChangeData is
        /// set, and setting it writes the same value to every item.
        /// </summary>
        [XmlIgnore]
        new public bool Change
        {
            get
            {
                bool ch = change;

                foreach(Values.DataValueExtBase dataValue in items.All)
                {
                    ch |= dataValue.ChangeData;
                }

                return ch;
            }
            set
            {
                change = value;

                foreach(Values.DataValueExtBase dataValue in items.All)
                {
                    dataValue.ChangeData = value;
                }
            }
        }

    }

}

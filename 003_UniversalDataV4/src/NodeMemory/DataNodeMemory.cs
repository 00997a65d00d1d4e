/*
 * Builds an in-memory node tree over data values. Each node wraps one value and, the first time
 * GetChildren is called, creates child nodes from the value's sub-items and caches them for later
 * calls. Items counts the wrapped value and every descendant down to the entries of each list.
 */
using System;
using System.Collections.Generic;
using UniversalDataV4.Constants;
using UniversalDataV4.Node;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;

namespace UniversalDataV4.NodeMemory
{
    public class DataNodeMemory:DataNodeBase
    {
        public DataNodeMemory()
        {
        }

        public DataNodeMemory(DataValueExtBase dataValueIn)
        {
            dataValue = dataValueIn;
        }

        /// <summary>
        /// Counts direct children only after GetChildren has built them; before that it returns 0.
        /// </summary>
        public override uint CountToDown()
        {
            if (children == null)
                return 0;

            return (uint)children.Count;
        }

        public override DataNodeBase[] GetChildren()
        {
            // A list cached by an earlier call is returned as a new array.
            if (children != null)
            {
                return children.ToArray();
            }

            children = new List<DataNodeBase>();

            // Only container levels get children; Root, Value and None nodes end up with an empty
            // cached list.
            switch(this.Type)
            {
                case EnumType.Patient:
                case EnumType.Visit:
                case EnumType.Measure:
                case EnumType.Device:
                case EnumType.DataSet:
                case EnumType.DataList:
                case EnumType.Items:
                    DataNodeMemory dataNodeMemory = null;

                    // The value must derive from DataValueInfoHighBase here, otherwise the cast
                    // throws.
                    foreach (DataValueExtBase dataValueChild in ((DataValueInfoHighBase)dataValue).ItemsAllBase)
                    {
                        dataNodeMemory = new DataNodeMemory(dataValueChild);
                        if (dataNodeMemory != null)
                        {
                            dataNodeMemory.parent = this;
                            children.Add(dataNodeMemory);
                        }
                    }
                    break;
            }

            return children.ToArray();
        }

        public override int Items
        {
            get { return GetItems(Value); }
        }

        /// <summary>
        /// Counts 1 for the value itself plus the recursive counts of its children, and a list adds
        /// its entry count without recursing; e.g. a set with two lists of 3 and 4 entries gives 1
        /// + (1+3) + (1+4) = 10.
        /// </summary>
        private int GetItems(DataValueExtBase dataExtBase)
        {
            int sum = 1;
            // Switches on DataValueType with the Inf kinds, unlike Type, which uses DataType; any
            // other kind counts as 1.
            switch (dataExtBase.DataValueType)
            {
                case ConstantTypes.EnumDataValueType.InfPat:
                    foreach (DataValueInfoVisit visit in ((DataValueInfoPatient)dataExtBase).ItemsAllBase)
                    {
                        sum += GetItems(visit);
                    }
                    break;
                case ConstantTypes.EnumDataValueType.InfVis:
                    foreach (DataValueInfoMeasure measure in ((DataValueInfoVisit)dataExtBase).ItemsAllBase)
                    {
                        sum += GetItems(measure);
                    }
                    break;
                case ConstantTypes.EnumDataValueType.InfMes:
                    foreach (DataValueInfoDevice device in ((DataValueInfoMeasure)dataExtBase).ItemsAllBase)
                    {
                        sum += GetItems(device);
                    }
                    break;
                case ConstantTypes.EnumDataValueType.InfDev:
                    foreach (DataValueInfoSet set in ((DataValueInfoDevice)dataExtBase).ItemsAllBase)
                    {
                        sum += GetItems(set);
                    }
                    break;
                case ConstantTypes.EnumDataValueType.InfSet:
                    foreach (DataValueInfoList list in ((DataValueInfoSet)dataExtBase).ItemsAllBase)
                    {
                        sum += GetItems(list);
                    }
                    break;
                case ConstantTypes.EnumDataValueType.InfLst:
                    sum += ((DataValueInfoList)dataExtBase).ItemsAllBase.Length;
                    break;
                case ConstantTypes.EnumDataValueType.Itms:
                    break;

            }

            return sum;
        }
    }
}

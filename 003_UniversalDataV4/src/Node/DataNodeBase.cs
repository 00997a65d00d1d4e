/*
 * Base node of a tree over data values. It maps the wrapped value's data type to a node level and
 * holds the parent link and a child list built later. It also offers virtual hooks for children,
 * load, save, update, delete, cancellation and progress. Here the child, storage and progress
 * hooks do nothing and return null, zero, false or an empty string, so a plain node acts as a
 * leaf. Subclasses such as DataNodeMemory override what they support. Stop, Step and
 * OnEventProgress are the members LoadSaveUpdateProgress uses to drive and cancel a long
 * operation.
 */
using System;
using System.Collections.Generic;
using UniversalDataV4.Constants;
using UniversalDataV4.DataStore;
using UniversalDataV4.Values;

namespace UniversalDataV4.Node
{
    public class DataNodeBase
    {
        /// <summary>
        /// Node levels as single bits, so sets of levels can be tested with masks; All covers Root
        /// through Value.
        /// </summary>
        [Flags]
        public enum EnumType : uint
        {
            None = 0x0,
            Root = 0x01,
            Patient = 0x02,
            Visit = 0x04,
            Measure = 0x08,
            Device = 0x10,

            DataSet = 0x20,
            DataList = 0x40,
            Items = 0x80,

            Value = 0x100,

            All = 0x1FF,

            // Levels for MinLevel that no node has: the viewer never stops drilling at them
            ReadSys = 0x200,
            ReadData = 0x400,
        }

        /// <summary>
        /// Options for AddChild and CreateChild; Normal equals None and NotReuniteChild equals
        /// WithoutNode, so each of those pairs cannot be told apart.
        /// </summary>
        [Flags]
        public enum EnumAddChildType
        {
            None = 0x00,
            WithoutNode = 0x01,
            WithSubItems = 0x2,

            Normal = None,
            NotReuniteChild = WithoutNode,
            NotCreateDir = 0x04,
            ExisitngChildOrNew = 0x08
        }

        /// <summary>
        /// Maps the value's DataType to a level; a missing value gives None, and any type not
        /// listed falls through to Value.
        /// </summary>
        public EnumType Type
        {
            get
            {
                if (dataValue == null)
                    return EnumType.None;

                switch (dataValue.DataType)
                {
                    case ConstantTypes.EnumDataValueType.Root:
                        return EnumType.Root;

                    case ConstantTypes.EnumDataValueType.HigPat:
                        return EnumType.Patient;

                    case ConstantTypes.EnumDataValueType.HigVis:
                        return EnumType.Visit;

                    case ConstantTypes.EnumDataValueType.HigMes:
                        return EnumType.Measure;

                    case ConstantTypes.EnumDataValueType.HigDev:
                        return EnumType.Device;

                    case ConstantTypes.EnumDataValueType.HigSet:
                        return EnumType.DataSet;

                    case ConstantTypes.EnumDataValueType.HigLst:
                        return EnumType.DataList;

                    case ConstantTypes.EnumDataValueType.Itms:
                        return EnumType.Items;
                }

                return EnumType.Value;
            }
        }

        protected DataValueExtBase dataValue = null;
        public virtual DataValueExtBase Value
        {
            get { return dataValue; }
            set { dataValue = value; }
        }

        /// <summary>
        /// Base nodes report no children; overrides supply the real count.
        /// </summary>
        public virtual uint ChildrenCount()
        {
            return 0;
        }


        public virtual DataNodeBase AddChild(DataValueExtBase dataValueChild, EnumAddChildType typeIn, UInt16 index = 0)
        {
            return null;
        }

        public virtual DataNodeBase AddChild(DataValueExtBase dataValueChild, UInt16 index = 0)
        {
            return null;
        }

        public virtual DataNodeBase GetChild(UInt16 number)
        {
            return null;
        }

        public virtual DataNodeBase[] GetChildren()
        {
            return null;
        }
        public virtual DataNodeBase CreateChild(EnumAddChildType typeIn)
        {
            return null;
        }

        public virtual void RemoveChild(DataNodeBase dataValueChild)
        {
        }

        public virtual void RemoveChildAll()
        {
        }

        // Pocet prvku zanoreni
        public virtual uint CountToDown()
        {
            return 0;
        }

        protected DataNodeBase parent = null;
        public virtual DataNodeBase Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        protected uint chidrenCount = uint.MaxValue;
        protected uint chidrenNumberMax = uint.MaxValue;
        /// <summary>
        /// Null until a subclass builds it; DataNodeMemory treats null as children not yet created.
        /// </summary>
        protected List<DataNodeBase> children = null;

        /// <summary>
        /// Ulozeni dat
        /// </summary>
        public virtual void Save()
        {
        }

        /// <summary>
        /// Nacteni dat
        /// </summary>
        public virtual void Load()
        {
        }

        /// <summary>
        /// Update
        /// </summary>
        public virtual void Update()
        {
        }

        public virtual void Delete()
        {

        }

        /// <summary>
        /// Stop pro loadSaveUUpdate
        /// </summary>
        public virtual bool Stop
        {
            // The base ignores cancellation: it reads false and discards writes.
            get { return false; }
            set { }
        }

        /// <summary>
        /// Step pro progress bar
        /// </summary>
        public virtual int Step
        {
            // Reads 0 here and drops the step size LoadSaveUpdateProgress writes; only overriding
            // nodes keep it.
            get { return 0; }
            set { }
        }
        /// <summary>
        /// Handlers added here are discarded, so a base node never reports progress, and the
        /// progress loop ends only when the worker thread stops.
        /// </summary>
        public virtual event DelegateEventProgress OnEventProgress
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Reads 0 here; DataNodeMemory counts its whole subtree.
        /// </summary>
        public virtual int Items
        {
            get { return 0; }
        }

        public virtual string Info
        {
            get { return string.Empty; }
        }

    }
}

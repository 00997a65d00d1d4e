/*
 * Lets a WinForms PropertyGrid edit a list of named values built at run time. CustomClass
 * implements ICustomTypeDescriptor, so the grid asks it for properties instead of reflecting over
 * its members. GetProperties answers with the PropertyDescriptor of each CustomPropertyBase passed
 * to Add, collected in the order they were added. CustomProperty is one such entry: it keeps its
 * value in a private field, and its name, category, read-only and visible settings in fields of
 * the base class. The list is created by whichever of Add, enumeration or GetProperties runs
 * first, so an empty CustomClass gives an empty grid rather than a failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SreeSharp
{
  public class CustomProperty : CustomPropertyBase
  {
    #region Members

    private object _Value;

    #endregion

    private PropertyValueChangedEventHandler propChanged;


    #region Constructors

    /// <summary> 
    /// Creates a new Custom Property 
    /// </summary> 
    public CustomProperty(PropertyValueChangedEventHandler propChanged)
            : base()
    {
      // This constructor sets only the category, so the entry sits under Misc in a categorized
      // grid while its name and value stay unset here.
      this._Category = "Misc";

      this.propChanged = propChanged;
    }

    /// <summary>
    /// Takes every descriptive setting at once. DlgItemsForm uses this constructor with read-only
    /// false and visible true.
    /// </summary>
    public CustomProperty(string name, string category, object value, bool isReadOnly, bool isVisible)
            : base()
    {
      this._Name = name;
      this._Category = category;
      this._Value = value;
      this._IsReadOnly = isReadOnly;
      this._IsVisible = isVisible;
    }

    #endregion

    #region Public Functions
    /// <summary>
    /// The body is empty, so a reset request from the grid leaves the value as it is.
    /// </summary>
    public override void ResetValue()
    {
    }
    #endregion

    #region Public Properties

    /// <summary> 
    /// This property contains the value for this property 
    /// </summary> 
    public override object Value
    {
      set
      {
        // Writes are dropped while the entry is read-only. The != on object compares references,
        // so a boxed number equal to the current one is still stored, while assigning the same
        // instance does nothing.
        if (!this.IsReadOnly && this._Value != value)
        {
          _Value = value;
        }
      }
      get
      {
        return this._Value;
      }
    }
    #endregion
  }

  public class CustomClass : ICustomTypeDescriptor, IEnumerable<CustomPropertyBase>
  {
    /// <summary>
    /// Stays null until first used, and each entry point below creates it on demand.
    /// </summary>
    private List<CustomPropertyBase> _properties;

    #region IEnumerable<CustomProperty> Members

    public IEnumerator<CustomPropertyBase> GetEnumerator()
    {
      if (this._properties == null)
        this._properties = new List<CustomPropertyBase>();
      return this._properties.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      if (this._properties == null)
        this._properties = new List<CustomPropertyBase>();
      return this._properties.GetEnumerator();
    }

    #endregion

    public void Add(CustomPropertyBase prop)
    {
      if (this._properties == null)
        this._properties = new List<CustomPropertyBase>();
      _properties.Add(prop);
    }

    #region ICustomTypeDescriptor explicit interface definitions

    public AttributeCollection GetAttributes()
    {
      // An empty collection, so the grid sees no class-level attributes.
      return new AttributeCollection(null);
    }

    public string GetClassName()
    {
      return TypeDescriptor.GetClassName(this, true);
    }

    public string GetComponentName()
    {
      return TypeDescriptor.GetComponentName(this, true);
    }

    public TypeConverter GetConverter()
    {
      return TypeDescriptor.GetConverter(this, true);
    }

    public EventDescriptor GetDefaultEvent()
    {
      return TypeDescriptor.GetDefaultEvent(this, true);
    }

    public PropertyDescriptor GetDefaultProperty()
    {
      // With no default property, the grid does not preselect any entry.
      return null;
    }

    public object GetEditor(Type editorBaseType)
    {
      return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }

    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
      return TypeDescriptor.GetEvents(this, attributes, true);
    }

    EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
    {
      return TypeDescriptor.GetEvents(this, true);
    }

    /// <summary>
    /// Every descriptor reports this object as its owner, so the grid hands this CustomClass back
    /// to the descriptor when it reads or writes a value.
    /// </summary>
    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }
    #endregion

    #region GetProperties Functions

    public PropertyDescriptorCollection GetProperties()
    {
      //Create new collection by type and use other method for this... 
      return GetProperties(new Attribute[] { });
    }

    /// <summary>
    /// The attributes filter is not applied, so both overloads return every added entry.
    /// </summary>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      if (this._properties == null)
        this._properties = new List<CustomPropertyBase>();
      //Create new collection for our properties 
      PropertyDescriptorCollection descriptors = new PropertyDescriptorCollection(null);
      //Now loop through each property and add it to the collection 
      foreach (CustomPropertyBase cProperty in this)
        descriptors.Add(cProperty.PropertyDescriptor);
      return descriptors;
    }
    #endregion
  }
}

using System;
using System.ComponentModel;

namespace SreeSharp
{
  /// <summary>
  /// The common part of a row shown by CustomClass: name, category, flags, the value and the data
  /// value the row was made from.
  /// </summary>
  public abstract class CustomPropertyBase
  {
    protected string _Name = string.Empty;
    protected string _Category = string.Empty;
    protected bool _IsReadOnly = false;
    protected bool _IsVisible = true;

    /// <summary>
    /// The stored value the row edits; the owner writes the edited text back into it.
    /// </summary>
    public UniversalDataV4.Values.DataValueExtBase dataValueExtBase = null;

    public bool IsReadOnly
    {
      get { return _IsReadOnly; }
    }

    public abstract object Value { get; set; }

    public abstract void ResetValue();

    /// <summary>
    /// A new descriptor bound to this row; the grid reads and writes the row through it.
    /// </summary>
    public PropertyDescriptor PropertyDescriptor
    {
      get { return new CustomPropertyDescriptor(this); }
    }

    /// <summary>
    /// Describes one row to a PropertyGrid. It works on its own row, never on the component passed
    /// in, which is the CustomClass holding all rows.
    /// </summary>
    private class CustomPropertyDescriptor : PropertyDescriptor
    {
      private CustomPropertyBase property;

      public CustomPropertyDescriptor(CustomPropertyBase property)
        : base(property._Name, new Attribute[] { new CategoryAttribute(property._Category), new BrowsableAttribute(property._IsVisible) })
      {
        this.property = property;
      }

      public override Type ComponentType
      {
        get { return typeof(CustomClass); }
      }

      public override bool IsReadOnly
      {
        get { return property.IsReadOnly; }
      }

      public override Type PropertyType
      {
        get { return property.Value != null ? property.Value.GetType() : typeof(object); }
      }

      public override bool CanResetValue(object component)
      {
        return false;
      }

      public override object GetValue(object component)
      {
        return property.Value;
      }

      public override void SetValue(object component, object value)
      {
        property.Value = value;
        OnValueChanged(component, EventArgs.Empty);
      }

      public override void ResetValue(object component)
      {
        property.ResetValue();
      }

      public override bool ShouldSerializeValue(object component)
      {
        return false;
      }
    }
  }
}

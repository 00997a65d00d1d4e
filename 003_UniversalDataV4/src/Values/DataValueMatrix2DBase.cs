using UniversalDataV4.Constants;

namespace UniversalDataV4.Values
{
  /// <summary>
  /// A two-dimensional matrix of doubles, SizeX by SizeY. Setting a size makes a new zeroed
  /// matrix, so sizes come first and the values after them.
  /// </summary>
  public class DataValueMatrix2DBase : DataValueExtBase
  {
    protected ushort sizeX = 0;
    protected ushort sizeY = 0;
    protected double[,] values = new double[0, 0];

    public DataValueMatrix2DBase()
      : base(ConstantTypes.EnumDataValueType.Matrix2d)
    {
    }

    public DataValueMatrix2DBase(DataValueMatrix2DBase source)
      : base(source)
    {
      sizeX = source.sizeX;
      sizeY = source.sizeY;
      values = (double[,])source.values.Clone();
    }

    public ushort SizeX
    {
      get
      {
        return sizeX;
      }
      set
      {
        sizeX = value;
        values = new double[sizeX, sizeY];
        change = true;
      }
    }

    public ushort SizeY
    {
      get
      {
        return sizeY;
      }
      set
      {
        sizeY = value;
        values = new double[sizeX, sizeY];
        change = true;
      }
    }

    /// <summary>
    /// Indexed [x, y].
    /// </summary>
    public double[,] Values
    {
      get
      {
        return values;
      }
    }

    public override DataValueExtBase Clone()
    {
      return new DataValueMatrix2DBase(this);
    }
  }
}

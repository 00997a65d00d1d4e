using System.Collections.Generic;
using UniversalDataV4.Constants;
using UniversalDataV4.Values;

namespace UniversalDataV4.ValuesGraphics
{
	/// <summary>
	/// Base of drawn shapes; the HelpMask part of the type code tells the kind of shape.
	/// </summary>
	public class DataValueGraphicsBase: DataValueExtBase
	{
		public DataValueGraphicsBase(ConstantTypes.EnumDataValueType valueType)
			: base(ConstantTypes.EnumDataValueType.Graphics | valueType) {}

		public DataValueGraphicsBase(DataValueGraphicsBase source)
			: base(source) {}
	}

	public class DataValueGraphicsHelpPoint
	{
		public float x= 0;
		public float y= 0;
	}

	/// <summary>
	/// A line through the points in the order they were added.
	/// </summary>
	public class DataValueGraphicsLines: DataValueGraphicsBase
	{
		private List<DataValueGraphicsHelpPoint> points= new List<DataValueGraphicsHelpPoint>();

		public DataValueGraphicsLines()
			: base(ConstantTypes.EnumDataValueType.GraphicsLines) {}

		public DataValueGraphicsLines(DataValueGraphicsLines source)
			: base(source)
		{
			points.AddRange(source.points);
		}

		public IEnumerable<DataValueGraphicsHelpPoint> All
		{
			get { return points; }
		}

		public void Add(DataValueGraphicsHelpPoint point)
		{
			points.Add(point);
			change= true;
		}

		public override DataValueExtBase Clone()
		{
			return new DataValueGraphicsLines(this);
		}
	}
}

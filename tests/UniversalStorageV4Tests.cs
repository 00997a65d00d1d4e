/*
 * Tests for the storage layer. One test builds a chain of nodes from child to parent and checks
 * that StorageDataValueInfo finds an ancestor by its node type. One checks that the combined
 * select-level masks are the OR of the single levels. The rest call the private static
 * MatlabMain.ConverToMatlab through reflection and check how a point series, a string and a string
 * list are converted.
 */
using System;
using System.Reflection;
using UniversalDataV4.Node;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.ValuesItems;
using UniversalStorage.MatlabV1;
using UniversalStorageV4;
using Xunit;

namespace Tests
{
  public class UniversalStorageV4Tests
  {
    /// <summary>
    /// Sets Parent on the new node, so a chain is built top-down by passing each node to its child;
    /// null marks the top.
    /// </summary>
    static DataNodeBase Node(DataValueExtBase value, DataNodeBase parent)
    {
      return new DataNodeBase() { Value = value, Parent = parent };
    }

    // a device picked in the viewer: its ancestors nearest first, the root left out
    [Fact]
    public void GetPathNodeTypeFindsAncestorByType()
    {
      DataNodeBase patient = Node(new DataValueInfoPatient("P"), null);
      DataNodeBase visit = Node(new DataValueInfoVisit("V"), patient);
      DataNodeBase measure = Node(new DataValueInfoMeasure("M"), visit);
      DataNodeBase device = Node(new DataValueInfoDevice("D"), measure);

      var info = new StorageDataValueInfo(device.Value, device);
      // Walks upward from the device's parent, so the path holds measure, visit and patient in
      // that order, and the device itself is not in it.
      for (DataNodeBase node = device.Parent; node != null; node = node.Parent)
        info.AddPath(new StorageDataValue(node.Value, node));

      Assert.Same(patient, info.GetPathNodeType(DataNodeBase.EnumType.Patient).dataNode);
      Assert.Same(visit.Value, info.GetPathNodeType(DataNodeBase.EnumType.Visit).dataValue);
      // No node of type Root was added (the patient has no parent), so the lookup gives null.
      Assert.Null(info.GetPathNodeType(DataNodeBase.EnumType.Root));
      // With no path entries added, every lookup gives null.
      Assert.Null(new StorageDataValueInfo(device.Value, device).GetPathNodeType(DataNodeBase.EnumType.Patient));
    }

    // a caller that selects AllOne, AllMany or All tests each level's bit with AND
    [Fact]
    public void SelectLevelAllMasksHoldEveryLevel()
    {
      // Both accumulators start at Root, so the expected AllOne and AllMany must contain Root's
      // bits as well.
      Constants.EnumSelectLevelType one = Constants.EnumSelectLevelType.Root, many = Constants.EnumSelectLevelType.Root;
      foreach (Constants.EnumSelectLevelType level in Enum.GetValues(typeof(Constants.EnumSelectLevelType)))
      {
        string name = level.ToString();
        // Skips the combined All* members so they do not fold into the sums they are compared
        // with.
        if (name.StartsWith("All")) continue;
        if (name.EndsWith("One")) one |= level;
        if (name.EndsWith("Many")) many |= level;
      }

      Assert.Equal(Constants.EnumSelectLevelType.AllOne, one);
      Assert.Equal(Constants.EnumSelectLevelType.AllMany, many);
      Assert.Equal(Constants.EnumSelectLevelType.All, one | many);
    }

    static object ConverToMatlab(DataValueExtBase value)
    {
      // The method is private and static, hence the NonPublic | Static lookup; any exception it
      // throws reaches the test wrapped in TargetInvocationException.
      MethodInfo method = typeof(MatlabMain).GetMethod("ConverToMatlab", BindingFlags.NonPublic | BindingFlags.Static);
      return method.Invoke(null, new object[] { value });
    }

    // the series the IMU stores: one row per item, its number then x, y, z
    [Fact]
    public void ConverToMatlabGivesSeriesAsDoubleMatrix()
    {
      var accel = new DataValueItemsNumberPoint3DInt32("Accel");
      accel.AddValue(new ItemNumberPoint3DInt32(1, -2, 3, 7));
      accel.AddValue(new ItemNumberPoint3DInt32(4, 5, -6, 8));

      // Each item becomes one row with its fourth constructor argument first: (1, -2, 3, 7) gives
      // {7, 1, -2, 3}.
      Assert.Equal(new double[,] { { 7, 1, -2, 3 }, { 8, 4, 5, -6 } }, (double[,])ConverToMatlab(accel));
      // An empty series gives a 0×0 array rather than null.
      Assert.Equal(new double[0, 0], (double[,])ConverToMatlab(new DataValueItemsNumberPoint3DInt32("Empty")));
    }

    [Fact]
    public void ConverToMatlabGivesTextAsStringAndListAsCell()
    {
      Assert.Equal("Jan", ConverToMatlab(new DataValuePrimitiveString() { Value = "Jan" }));
      // A string value that was never set converts to "".
      Assert.Equal("", ConverToMatlab(new DataValuePrimitiveString()));
      Assert.Equal(new object[] { "Dr A", "Dr B" }, (object[])ConverToMatlab(new DataValueListString("Names", new[] { "Dr A", "Dr B" })));
    }
  }
}

using System;
using System.Collections.Generic;
using UniversalDataV4;
using UniversalDataV4.Comments;
using UniversalDataV4.Compare;
using UniversalDataV4.Constants;
using UniversalDataV4.InfGroups;
using UniversalDataV4.Measure;
using UniversalDataV4.NodeMemory;
using UniversalDataV4.Others;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.ValuesItems;
using Xunit;

namespace Tests
{
  public class UniversalDataV4Tests
  {
    // as the sensor app does: a device, a set per run, the registered lists, a numbered 3-D series
    [Fact]
    public void MeasureDataBuildsDeviceAndFindsByName()
    {
      // The list names given here are created in every set that AddSet makes.
      var measure = new MeasureData("IMU", "Accel", "Buttons");
      // Start has to come before AddSet.
      measure.Start();
      measure.AddSet("Set1");
      var accel = measure.AddValueToList<DataValueItemsNumberPoint3DInt32>("Accel", "acc");
      accel.AddValue(new ItemNumberPoint3DInt32(1, 2, 3, 7));
      measure.AddSet("Set2");
      measure.AddList("Extra").Items.Add(new DataValueItemsNumberPrimitiveInt32("Button"));

      Assert.Equal(2, measure.SetCount);
      // Lists keep their order: the registered ones first, then those added later.
      Assert.Equal(new[] { "Accel", "Buttons", "Extra" }, Array.ConvertAll(measure.Device.Items["Set2"].Items.All, l => l.Name));
      Assert.NotNull(measure.GetValueFromList<DataValueItemsNumberPrimitiveInt32>("Extra", "Button"));

      // Sets are selected by index. 0 is Set1.
      measure.ActualSet(0);
      Assert.Same(accel, measure.GetValueFromList<DataValueItemsNumberPoint3DInt32>("Accel", "acc"));
      Assert.Equal(1, accel.ValueCount);
      Assert.Null(measure.GetList("Extra"));
    }

    // a discarded set or an earlier run no longer takes the values
    [Fact]
    public void MeasureDataAfterRemoveLastSetAndSecondStart()
    {
      var measure = new MeasureData("IMU", "Accel") { Count = 2 };
      measure.Start();
      measure.AddSet("Set1");
      measure.AddSet("Set2");
      // After the removal, Set1 is current again, so the next value goes there.
      measure.RemoveLastSet();
      var value = measure.AddValueToList("Accel", new DataValuePrimitiveString());
      var accel = measure.Device.Items["Set1"].Items["Accel"];
      Assert.Same(value, accel.Items[0]);

      // A second Start begins a new run. AddValueToList returns null until a set is added, and the
      // earlier list keeps its single value.
      measure.Start();
      Assert.True(measure.HesNext);
      Assert.Null(measure.AddValueToList("Accel", new DataValuePrimitiveString()));
      Assert.Single(accel.Items.All);
    }

    [Fact]
    public void CloneKeepsTypeAndCommentsAndComparesEqual()
    {
      var name = new DataValuePrimitiveString() { Name = "NameFirst", Value = "Jan", DescIdent = "d" };
      name.Comments.Add(new CommentItem() { Key = "k", Value = "checked", Level = 2, DateTime = new DateTime(2024, 1, 2) });

      var clone = name.Clone();
      Assert.IsType<DataValuePrimitiveString>(clone);
      Assert.True(clone.IsComments);
      // The clone gets its own comment collection, so changing one side's comments leaves the
      // other's alone.
      Assert.NotSame(name.Comments, clone.Comments);
      var differences = new List<CompareResult>();
      name.Compare(clone, ref differences);
      Assert.Empty(differences);

      ((DataValuePrimitiveString)clone).Value = "Petr";
      name.Compare(clone, ref differences);
      Assert.Equal("V", Assert.Single(differences).NameValue);

      // an info group copies its values through Clone
      var group = new InfoGroup(ConstantItems.Patient.InfoGroups.Doctor);
      group.Items.Add(new DataValueListString(ConstantItems.Patient.InfoGroups.DoctorItems.Names, "Dr. A", "Dr. B"));
      // Copy goes through Clone, so the list values arrive in the copy.
      var copy = group.Copy().Items.Get<DataValueListString>(ConstantItems.Patient.InfoGroups.DoctorItems.Names);
      Assert.Equal(new[] { "Dr. A", "Dr. B" }, copy.Values.ToArray());
    }

    // StorageMain takes this as the progress total of a save
    [Fact]
    public void ProgressCountOfValueTree()
    {
      var device = new DataValueInfoDevice("dev");
      for (int s = 0; s < 2; s++)
      {
        var set = device.Items.Add(new DataValueInfoSet("Set" + s));
        for (int l = 0; l < 2; l++)
        {
          var list = set.Items.Add("List" + l);
          list.Items.Add(new DataValuePrimitiveString());
          list.Items.Add(new DataValueItemsNumberPrimitiveInt32("Button"));
        }
      }

      // device + 2 x (set + 2 x (list + 2 values))
      Assert.Equal(1 + 2 * (1 + 2 * (1 + 2)), new DataNodeMemory(device).Items);
      // Only the direct children, the two sets, are returned.
      Assert.Equal(2, new DataNodeMemory(device).GetChildren().Length);
    }

    [Fact]
    public void LookupByMissingName()
    {
      var set = new DataValueInfoSet("Set1");
      set.Items.Add("Accel");
      // The collection indexer throws for a missing name. The MeasureData lookups below return
      // null instead.
      Assert.Throws<KeyNotFoundException>(() => set.Items["Gyro"]);

      var measure = new MeasureData("IMU", "Accel");
      measure.Start();
      measure.AddSet("Set1");
      Assert.Null(measure.GetList("Gyro"));
      Assert.Null(measure.AddValueToList("Gyro", new DataValuePrimitiveString()));
      Assert.Null(measure.GetValueFromList<DataValuePrimitiveString>("Accel", "none"));
      // Index 0 of an empty list gives null rather than throwing.
      Assert.Null(measure.GetValueFromList<DataValueItemsNumberPoint3DInt32>("Accel", 0));
    }

    // the XML store reads items through ValueToBase and adds them back through AddValue
    [Fact]
    public void NumberSeriesGivesItsItemsToStoreAndCompare()
    {
      var series = new DataValueItemsNumberPoint3DInt32("acc");
      series.AddValue(new ItemNumberPoint3DInt32(1, 2, 3, 1));
      series.AddValue(new ItemNumberPoint3DInt32(4, 5, 6, 2));

      var loaded = (DataValueItemsAnyValueBase)TableOfClasses.GetInstance(series.DataValueType, string.Empty);
      ItemAnyValueBase item;
      for (int i = 0; i < series.ValueCount; i++)
      {
        Assert.True(series.ValueToBase(i, out item));
        loaded.AddValue(item);
      }
      // GetInstance gives no name, and Compare includes the name, so it is set before comparing.
      loaded.Name = "acc";
      var differences = new List<CompareResult>();
      series.Compare(loaded, ref differences);
      Assert.Empty(differences);

      var other = new DataValueItemsNumberPoint3DInt32("acc");
      other.AddValue(series.Values[0]);
      // Only z differs, in the second item, so one difference is reported.
      other.AddValue(new ItemNumberPoint3DInt32(4, 5, 0, 2));
      series.Compare(other, ref differences);
      Assert.Single(differences);
    }

    // a field or a text not filled yet holds null
    [Fact]
    public void UnfilledFieldsAndTextsConvertAndCompare()
    {
      Assert.Empty(new DataValueFieldInt32("acc").GetAsDoubles());

      var text = new ItemNamePrimitiveString("Jan");
      Assert.Equal("Jan", text.value);
      // The one-argument constructor fills the value, not Name.
      Assert.Null(text.Name);
      var differences = new List<CompareResult>();
      text.Compare(new ItemNamePrimitiveString("Jan"), ref differences);
      Assert.Empty(differences);
      text.Compare(new ItemNamePrimitiveString(null, "n"), ref differences);
      // Both the value ("Jan" against null) and Name (null against "n") differ.
      Assert.Equal(2, differences.Count);

      var name = new DataValuePrimitiveString() { Value = null };
      name.Compare(new DataValuePrimitiveString(), ref differences);
      // Index 2, because the two earlier differences are still in the list.
      Assert.Equal("V", differences[2].NameValue);
    }

    [Fact]
    public void TableOfClassesMakesTheClassOfEachStoredCode()
    {
      var values = new DataValueExtBase[]
      {
        new DataValueInfoPatient(), new DataValueInfoMeasure(), new DataValueInfoDevice(), new DataValueInfoSet(),
        new DataValueInfoList(), new DataValueInfoItems(), new DataValuePrimitiveString(), new DataValueListString(),
        new DataValueFieldInt32(), new DataValueItemsNumberPoint3DInt32(), new DataValueItemsNumberPrimitiveInt32(),
      };
      foreach (DataValueExtBase value in values)
      {
        Assert.IsType(value.GetType(), TableOfClasses.GetInstance(value.DataValueType, string.Empty));
      }
      // A code without a class of its own gets the TimeSpan base class.
      Assert.IsType<DataValueItemsTimeSpanValueBase>(TableOfClasses.GetInstance(ConstantTypes.EnumDataValueType.ItmsTmsPnt3DDbl, string.Empty));
      // A non-empty second argument, or the bare Inf code, gives null.
      Assert.Null(TableOfClasses.GetInstance(ConstantTypes.EnumDataValueType.InfPat, "user"));
      Assert.Null(TableOfClasses.GetInstance(ConstantTypes.EnumDataValueType.Inf, string.Empty));
    }

    [Fact]
    public void PatientNamesFromBasicGroup()
    {
      var patient = new DataValueInfoPatient("Patient");
      var basic = patient.InfoGroups.GetOrCreate(ConstantItems.Patient.InfoGroups.Basic);
      basic.Items.GetOrCreate<DataValuePrimitiveString>(ConstantItems.Patient.InfoGroups.BasicItems.NameLast).Value = "Novak";

      Assert.True(patient.IsInfoGroups);
      Assert.Equal("Novak", Opravy.GetNameLast(basic));
      Assert.Equal(string.Empty, Opravy.GetNameFirst(basic));
      // The Doctor group was never created, and the name still comes back empty rather than
      // failing.
      Assert.Equal(string.Empty, Opravy.GetNameFirst(patient.InfoGroups.Get(ConstantItems.Patient.InfoGroups.Doctor)));
    }
  }
}

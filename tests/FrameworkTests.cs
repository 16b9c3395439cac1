/*
 * Exercises the framework pieces the commands rely on: the XML round trip of a Shunt, the QPD
 * binary file, xrecords on entities, typed part attributes, console-driven object selection and
 * handle validation. Tests needing entities or answers use TestDrawing's shared drawing and
 * standard input.
 */
using System;
using System.IO;

using BelviLix.Plugins;
using BelviLix.Plugins.AutoCAD.BL.Utils;
using BelviLix.Plugins.Models.Shunt;
using BelviLix.Plugins.QPD;
using BelviLix.Plugins.QPD.MagiComponents;
using ElmeTro;
using Xunit;

namespace BelviLix.Tests
{
    public class FrameworkTests : TestDrawing
    {
        private readonly MagiComUtils magiCom = MagiComUtils.GetMagiComUtilsInstance();

        [Fact]
        public void ShuntTravelsAsXmlWhole()
        {
            // Every nested object is filled so that the round trip covers all of them.
            var shunt = new Shunt { ProductID = "P-1", UserCode = "SH1", Handle = "2A", CalcStatus = Shunt.CalcStatusValue.Warning };
            shunt.PrimCircuit = new PrimaryCircuit { SystemID = 3, Flow_ls = 0.25, TempSupply = 70, TempReturn = 40, DrivingPressure_Pa = 30000, PressureReq_Pa = 8000 };
            shunt.SecCircuit = new SecondaryCircuit { SystemID = 4, Flow_ls = 0.5, TempSupply = 45, TempReturn = 35, PressureDrop_pa = 2500 };
            shunt.BValve = new BalancingValve { KVMin = 1.6, KVMax = 4 };
            shunt.CValve = new Valve { KV = 2.5, PressureDrop_Pa = 9000 };

            Shunt back = XmlSerializeUtils.DeserializeObject<Shunt>(XmlSerializeUtils.SerializeObject(shunt, null));

            // Comparing the serialized texts checks every serialized member at once instead of
            // property by property.
            Assert.Equal(XmlSerializeUtils.SerializeObject(shunt), XmlSerializeUtils.SerializeObject(back));
            Assert.Equal(Shunt.CalcStatusValue.Warning, back.CalcStatus);
            Assert.Equal(2500, back.SecCircuit.PressureDrop_pa);
            // DeltaT gives 30 here, the primary 70 minus 40; the secondary would give 10.
            Assert.Equal(30, back.DeltaT());
        }

        [Fact]
        public void QpdDatabaseHoldsHeaderAndShuntProduct()
        {
            var shunt = new Shunt { ProductID = "SHUNT-40" };
            var qpd = new QPDManager();
            // The file is read only after CloseDB, once the records are written.
            qpd.OpenDB();
            qpd.CreateShuntRecords(shunt);
            qpd.CloseDB();

            // The layout is a uint32 header class ID, then the substation type class ID, then the
            // product ID as a length-prefixed BinaryReader string.
            using (var reader = new BinaryReader(File.OpenRead(shunt.QpdFileName)))
            {
                Assert.Equal((uint)ClassID.QpdHeader, reader.ReadUInt32());
                Assert.Equal((uint)ClassID.hSubstationType, reader.ReadUInt32());
                Assert.Equal("SHUNT-40", reader.ReadString());
            }
            qpd.DeleteDB(shunt.QpdFileName);
            Assert.False(File.Exists(shunt.QpdFileName));
        }

        [Fact]
        public void XrecordIsSetReplacedAndRead()
        {
            string handle = AddEntity();
            Assert.Null(XDataUtils.GetXrecord(handle, "app", "key"));

            // A second set under the same application and key replaces the first, while another
            // key is stored separately.
            XDataUtils.SetXrecord(handle, "app", "key", "first");
            XDataUtils.SetXrecord(handle, "app", "key", "second");
            XDataUtils.SetXrecord(handle, "app", "other", "third");

            Assert.Equal("second", XDataUtils.GetXrecord(handle, "app", "key"));
            // A lookup needs both the application name and the key to match.
            Assert.Null(XDataUtils.GetXrecord(handle, "another app", "key"));
            Assert.Null(XDataUtils.GetXrecord(handle, "app", "missing"));
        }

        [Fact]
        public void PartAttributeTextBecomesTheAskedType()
        {
            string handle = AddEntity();
            magiCom.SetPartAttribute(handle, "/part/system/id", 7);
            magiCom.SetPartAttribute(handle, "/part/ptot_sizingflow/pa", 12000.5);
            magiCom.SetPartAttribute(handle, "/part/type/name", "Pipe/supply");

            // Each stored value is read back as the type asked for.
            Assert.Equal(7, magiCom.GetPartAttribute<int>(handle, "/part/system/id"));
            Assert.Equal(12000.5, magiCom.GetPartAttribute<double>(handle, "/part/ptot_sizingflow/pa"));
            Assert.Equal("Pipe/supply", magiCom.GetPartAttribute<string>(handle, "/part/type/name"));
            // A missing path throws a plain Exception with an empty message.
            Assert.Equal(string.Empty, Assert.Throws<Exception>(() => magiCom.GetPartAttribute<int>(handle, "/part/missing")).Message);
        }

        [Fact]
        public void SelectionGivesHandlesErrorOrCancel()
        {
            string first = AddEntity();
            string second = AddEntity();
            // The first line gives two space-separated handles, the next line is empty, and after
            // that input ends.
            Answer(first + " " + second + "\n\n");
            SelectObjectsRetVal retVal = SelectObjectsRetVal.Error;

            AcadHandlesList selected = ACADUtils.SelectObjects("Select", ref retVal, false);
            Assert.Equal(SelectObjectsRetVal.OK, retVal);
            Assert.Equal(new[] { first, second }, selected.GetHandlesList());

            // The empty line gives zero handles and the Error status.
            Assert.Equal(0, ACADUtils.SelectObjects("Select", ref retVal, false).Count);
            Assert.Equal(SelectObjectsRetVal.Error, retVal);

            // End of input gives Cancelled.
            ACADUtils.SelectObjects("Select", ref retVal, false);
            Assert.Equal(SelectObjectsRetVal.Cancelled, retVal);
        }

        [Theory]
        [InlineData("2A", true)]
        [InlineData("0", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        [InlineData("Error: no license", false)]
        public void RealAcadHandleIsNonZeroHex(string text_, bool expected_)
        {
            // "2A" is non-zero hex. "0", empty, null and text with non-hex characters are
            // rejected.
            Assert.Equal(expected_, AcadHandlesList.IsRealAcadHandle(text_));
        }
    }
}

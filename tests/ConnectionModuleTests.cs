/*
 * Checks the XML input that ShuntopacConnectionModule builds for an insert calculation. Reflection
 * calls its non-public generator, and XElement parses the returned text so the test can compare
 * the root name and each element value with the circuit data that went in.
 */
using System.Reflection;
using System.Xml.Linq;

using BelviLix.Plugins.ELMEVIK.ConnectionModule;
using BelviLix.Plugins.Models.Shunt;
using Xunit;

namespace BelviLix.Tests
{
    public class ConnectionModuleTests
    {
        [Fact]
        public void InsertInputCarriesBothCircuitsToTheCalculator()
        {
            var prim = new PrimaryCircuit { TempSupply = 80, TempReturn = 60, Flow_ls = 2 };
            var sec = new SecondaryCircuit { TempSupply = 45, TempReturn = 35, Flow_ls = 3, PressureDrop_pa = 2500 };
            // The method is a non-public instance method, so both flags are needed. With other
            // flags GetMethod returns null and Invoke below fails.
            MethodInfo generate = typeof(ShuntopacConnectionModule).GetMethod("GenerateInsertXMLForShuntopac", BindingFlags.Instance | BindingFlags.NonPublic);

            // Arguments go in order: version text, primary circuit, secondary circuit.
            XElement input = XElement.Parse((string)generate.Invoke(new ShuntopacConnectionModule(), new object[] { "20170601", prim, sec }));

            Assert.Equal("input_params", input.Name.LocalName);
            // Values are compared as element text, so a flow of 2 must be written "2". The primary
            // supply, return and flow come first, then the secondary ones, with the pressure drop
            // in sec_dp_pa.
            Assert.Equal(new[] { "20170601", "80", "60", "2", "45", "35", "3", "2500" }, new[]
            {
                (string)input.Element("plugin_ver"), (string)input.Element("prim_temp_sup_c"), (string)input.Element("prim_temp_ret_c"),
                (string)input.Element("prim_flow_ls"), (string)input.Element("sec_temp_sup_c"), (string)input.Element("sec_temp_ret_c"),
                (string)input.Element("sec_flow_ls"), (string)input.Element("sec_dp_pa")
            });
        }
    }
}

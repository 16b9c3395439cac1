/*
 * Tests how ShuntACADService fills circuits from project heating system attributes and from part
 * attributes on an entity. The constructor writes supply and return temperatures for system
 * positions 0 and 1, which line up with the IDs "11" and "12" in heatSystems. This lets a system
 * ID be traced to its temperatures.
 */
using System.Collections.Generic;

using BelviLix.Plugins.Models.Shunt;
using BelviLix.Plugins.Products.AutoCAD.Shunt;
using BelviLix.Plugins.QPD.MagiComponents;
using Xunit;

namespace BelviLix.Tests
{
    public class ShuntACADServiceTests : TestDrawing
    {
        private readonly MagiComUtils magiCom = MagiComUtils.GetMagiComUtilsInstance();
        /// <summary>
        /// List order matters: ID "11" is position 0 (80/60) and "12" is position 1 (45/35).
        /// </summary>
        private readonly List<BelviLixProjectSystem> heatSystems = new List<BelviLixProjectSystem>
        {
            new BelviLixProjectSystem { ID = "11" },
            new BelviLixProjectSystem { ID = "12" }
        };

        public ShuntACADServiceTests()
        {
            SetSystemTemperatures(0, 80, 60);
            SetSystemTemperatures(1, 45, 35);
        }

        [Fact]
        public void PrimaryCircuitTakesTheTemperaturesOfItsSystem()
        {
            var service = new ShuntACADService("app");
            // ID 12 is found at position 1, so its temperatures are 45 and 35.
            PrimaryCircuit prim = service.ReadPrimaryCircuitDataFromSystem(heatSystems, 12);

            Assert.Equal(12, prim.SystemID);
            Assert.Equal(45, prim.TempSupply);
            Assert.Equal(35, prim.TempReturn);
            // ID 13 is not in the list, so no circuit is returned.
            Assert.Null(service.ReadPrimaryCircuitDataFromSystem(heatSystems, 13));
        }

        [Fact]
        public void ShuntDataIsUpdatedFromThePartAndBothSystems()
        {
            string handle = AddEntity();
            magiCom.SetPartAttribute(handle, "/part/shunt/drivingpressure/pa", 25000);
            magiCom.SetPartAttribute(handle, "/part/shunt/primary/qv/ls", 0.2);
            magiCom.SetPartAttribute(handle, "/part/shunt/secondary/qv/ls", 0.4);
            magiCom.SetPartAttribute(handle, "/part/shunt/secondary/dp/pa", 3000);
            var shunt = new Shunt { Handle = handle };
            shunt.PrimCircuit.SystemID = 11;
            // The preset 999 checks what a null requirement does to the stored value.
            shunt.PrimCircuit.PressureReq_Pa = 999;
            shunt.SecCircuit.SystemID = 12;

            new ShuntACADService("app").UpdateShuntData(ref shunt, null, heatSystems);

            Assert.Equal(25000, shunt.PrimCircuit.DrivingPressure_Pa);
            Assert.Equal(0.2, shunt.PrimCircuit.Flow_ls);
            // The null requirement leaves 0, not the earlier 999.
            Assert.Equal(0, shunt.PrimCircuit.PressureReq_Pa);
            // Primary system 11 takes position 0's 80/60; the secondary, system 12, takes 45/35.
            Assert.Equal(80, shunt.PrimCircuit.TempSupply);
            Assert.Equal(60, shunt.PrimCircuit.TempReturn);
            Assert.Equal(0.4, shunt.SecCircuit.Flow_ls);
            Assert.Equal(3000, shunt.SecCircuit.PressureDrop_pa);
            Assert.Equal(45, shunt.SecCircuit.TempSupply);
            Assert.Equal(35, shunt.SecCircuit.TempReturn);
        }

        private void SetSystemTemperatures(int index_, double supply_, double return_)
        {
            // A null handle writes at project scope, under the system's position.
            magiCom.SetPartAttribute(null, "/project/heating/system[" + index_ + "]/temp/supply", supply_);
            magiCom.SetPartAttribute(null, "/project/heating/system[" + index_ + "]/temp/return", return_);
        }
    }
}

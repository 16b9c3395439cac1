namespace BelviLix.Plugins.Models.Shunt
{
    /// <summary>
    /// Primary circuit of a shunt unit, the side of the main heating system
    /// </summary>
    public class PrimaryCircuit : PipeCircuitData
    {
        public double DrivingPressure_Pa { get; set; }
        public double PressureReq_Pa { get; set; }
    }
}

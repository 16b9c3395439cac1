namespace BelviLix.Plugins.Models.Shunt
{
    /// <summary>
    /// Secondary circuit of a shunt unit, the side that the shunt feeds
    /// </summary>
    public class SecondaryCircuit : PipeCircuitData
    {
        public double PressureDrop_pa { get; set; }
    }
}

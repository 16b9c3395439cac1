namespace BelviLix.Plugins.Models.Shunt
{
    /// <summary>
    /// Control valve of a shunt unit
    /// </summary>
    public class Valve
    {
        public double KV { get; set; }
        public double PressureDrop_Pa { get; set; }
    }
}

namespace BelviLix.Plugins.Models.Shunt
{
    /// <summary>
    /// Data shared by the primary and secondary pipe circuits of a shunt unit
    /// </summary>
    public class PipeCircuitData
    {
        /// <summary>
        /// ID of the heating system in BelviLix project
        /// </summary>
        public int SystemID { get; set; }
        public double Flow_ls { get; set; }
        public double TempSupply { get; set; }
        public double TempReturn { get; set; }
    }
}

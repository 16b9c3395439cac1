namespace BelviLix.Plugins.Models.Shunt
{
    /// <summary>
    /// Balancing valve of a shunt unit, given by its KV range
    /// </summary>
    public class BalancingValve
    {
        public double KVMin { get; set; }
        public double KVMax { get; set; }
    }
}

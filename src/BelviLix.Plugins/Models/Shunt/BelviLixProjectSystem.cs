namespace BelviLix.Plugins.Models.Shunt
{
    /// <summary>
    /// Heating system of BelviLix project
    /// </summary>
    public class BelviLixProjectSystem
    {
        public string ID { get; set; }
    }
}

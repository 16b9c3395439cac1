namespace BelviLix.Plugins.Models.Shunt
{
    /// <summary>
    /// Shunt unit as the calculation program sizes it. It travels as XML: to and from the
    /// calculation program, and in the Xrecord of the shunt part in the drawing.
    /// </summary>
    public class Shunt
    {
        /// <summary>
        /// Result of the shunt calculation
        /// </summary>
        public enum CalcStatusValue
        {
            Success,
            Warning,
            Error
        }

        /// <summary>
        /// How the temperature difference of the shunt part is given
        /// </summary>
        public enum DeltaTMode
        {
            UserGiven
        }

        public string ProductID { get; set; }
        public string UserCode { get; set; }
        /// <summary>
        /// Temporary QPD database file holding the shunt product
        /// </summary>
        public string QpdFileName { get; set; }
        /// <summary>
        /// AutoCAD handle of the shunt part
        /// </summary>
        public string Handle { get; set; }

        public PrimaryCircuit PrimCircuit { get; set; } = new PrimaryCircuit();
        public SecondaryCircuit SecCircuit { get; set; } = new SecondaryCircuit();
        public BalancingValve BValve { get; set; } = new BalancingValve();
        public Valve CValve { get; set; } = new Valve();

        public CalcStatusValue CalcStatus { get; set; }

        /// <summary>
        /// Temperature difference of the primary circuit
        /// </summary>
        /// <returns>Primary supply temperature less primary return temperature</returns>
        public double DeltaT()
        {
            return PrimCircuit.TempSupply - PrimCircuit.TempReturn;
        }
    }
}

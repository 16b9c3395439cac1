namespace BelviLix.Plugins.AutoCAD.BL.Utils
{
    /// <summary>
    /// Pipe-selection loops treat Cancelled as an abort and Error as a reason to prompt again.
    /// </summary>
    public enum SelectObjectsRetVal
    {
        /// <summary>
        /// Object selection OK
        /// </summary>
        OK = 0,
        /// <summary>
        /// Seletion cancelled by user
        /// </summary>
        Cancelled = 1,
        /// <summary>
        /// Error in selection
        /// </summary>
        Error = 2
    }
}

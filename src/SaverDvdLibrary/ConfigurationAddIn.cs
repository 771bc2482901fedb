namespace SaverDvdLibrary
{
    /// <summary>
    /// The configuration add in
    /// </summary>
    public class ConfigurationAddIn
    {
        /// <summary>
        /// Gets or sets the info cache folder.
        /// </summary>
        /// <value>
        /// The info cache folder.
        /// </value>
        public string InfoCacheFolder { get; set; }

        /// <summary>
        /// Gets or sets the trace level.
        /// </summary>
        /// <value>
        /// The trace level.
        /// </value>
        public string TraceLevel { get; set; }

    }
}

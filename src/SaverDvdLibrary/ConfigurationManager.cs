namespace SaverDvdLibrary
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// Manage the configuration of the add in
    /// </summary>
    public static class ConfigurationManager
    {
        /// <summary>
        /// The configuration path
        /// </summary>
        private static string configurationPath;

        /// <summary>
        /// Initializes static members of the <see cref="ConfigurationManager" /> class.
        /// </summary>
        static ConfigurationManager()
        {
            configurationPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            configurationPath = Path.Combine(configurationPath, @"MetaVideoEditorEvolved\AddIn\SaverDvdLibrary.config");
        }

        /// <summary>
        /// Serializes the specified configuration add in.
        /// </summary>
        /// <param name="configurationAddIn">The configuration add in.</param>
        public static void Serialize(ConfigurationAddIn configurationAddIn)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigurationAddIn));
            // Overwrites any existing file; the folder must already exist or the writer throws.
            using (StreamWriter writer = new StreamWriter(configurationPath))
            {
                serializer.Serialize(writer, configurationAddIn);
            }
        }

        /// <summary>
        /// Deserializes this instance.
        /// </summary>
        /// <returns>returns the deserialized configuration from the file. Null otherwise</returns>
        public static ConfigurationAddIn Deserialize()
        {
            // Stays null when no file exists, so callers must build and save their own defaults.
            ConfigurationAddIn configurationAddIn = null;
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigurationAddIn));
            if (File.Exists(configurationPath))
            {
                using (StreamReader reader = new StreamReader(configurationPath))
                {
                    configurationAddIn = serializer.Deserialize(reader) as ConfigurationAddIn;
                }
            }

            return configurationAddIn;
        }
    }
}

namespace SaverDvdLibrary
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using MetaVideoEditorEvolved.Helper;

    /// <summary>
    /// Interaction logic for Option.xaml
    /// </summary>
    public partial class Option : Window
    {
        /// <summary>
        /// The configuration add in
        /// </summary>
        private ConfigurationAddIn configurationAddIn;

        /// <summary>
        /// Initializes a new instance of the Option class.
        /// </summary>
        /// <param name="configurationAddIn">The configuration add in.</param>
        public Option(ConfigurationAddIn configurationAddIn)
        {
            this.configurationAddIn = configurationAddIn;

            this.InitializeComponent();

            // Items are the enum names so a saved value can later be parsed back with Enum.Parse.
            comboBoxTraceLevel.ItemsSource = Enum.GetNames(typeof(TracerLevel)).ToList();

            if (this.configurationAddIn != null)
            {
                textBoxInfoCacheFolder.Text = this.configurationAddIn.InfoCacheFolder;
                // Setting Text selects the matching name; a stored value that matches no level
                // leaves the box showing that text unselected.
                comboBoxTraceLevel.Text = this.configurationAddIn.TraceLevel;
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            // Covers a window opened with no configuration, so Save still writes a complete file.
            if (this.configurationAddIn == null)
            {
                this.configurationAddIn = new ConfigurationAddIn();
            }

            // The text is stored as typed; an empty value makes the saver fall back to Debug level
            // on its next construction.
            this.configurationAddIn.TraceLevel = this.comboBoxTraceLevel.Text;
            this.configurationAddIn.InfoCacheFolder = this.textBoxInfoCacheFolder.Text;

            // Settings reach disk here, but the saver applies its trace level only in its
            // constructor, so a new level takes effect after reload.
            ConfigurationManager.Serialize(this.configurationAddIn);

            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the buttonCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the buttonBrowse control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void buttonBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            System.Windows.Forms.DialogResult result = folderBrowser.ShowDialog();
            // Any other result, such as Cancel, keeps the current folder text.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                this.textBoxInfoCacheFolder.Text = folderBrowser.SelectedPath;
            }
        }
    }
}

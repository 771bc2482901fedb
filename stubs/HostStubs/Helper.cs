// Stands in for the host program: its tracer and its image downloader.
namespace MetaVideoEditorEvolved.Helper
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Net;

    /// <summary>
    /// The trace levels.
    /// </summary>
    public enum TracerLevel
    {
        /// <summary>
        /// Traces everything.
        /// </summary>
        Debug,

        /// <summary>
        /// Traces errors only.
        /// </summary>
        Error
    }

    /// <summary>
    /// The shared tracer.
    /// </summary>
    public class Tracer
    {
        /// <summary>
        /// The shared instance.
        /// </summary>
        private static readonly Tracer Instance = new Tracer();

        /// <summary>
        /// Gets the shared tracer.
        /// </summary>
        public static Tracer TracerInstance
        {
            get
            {
                return Instance;
            }
        }

        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        public TracerLevel Level { get; set; }

        /// <summary>
        /// Gets or sets the name of the trace file in the temp folder.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Appends the message and the exception to the trace file.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public void TraceError(string message, Exception exception)
        {
            File.AppendAllText(
                Path.Combine(Path.GetTempPath(), this.FileName + ".log"),
                string.Format("{0:u} Error {1}{2}{3}{2}", DateTime.UtcNow, message, Environment.NewLine, exception));
        }
    }

    /// <summary>
    /// Downloads images.
    /// </summary>
    public static class DownloadManager
    {
        /// <summary>
        /// Downloads the image at the URL.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns>The image, or null when it cannot be had.</returns>
        public static Image RetrieveImage(string url)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    // The stream stays open for the image's lifetime, as GDI+ requires.
                    return Image.FromStream(new MemoryStream(client.DownloadData(url)));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

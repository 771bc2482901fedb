namespace SaverDvdLibrary.Tests
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading.Tasks;
    using System.Xml.Serialization;
    using MetaVideoEditorEvolved.AddIn.Entity;
    using MetaVideoEditorEvolved.Helper;
    using Xunit;

    /// <summary>
    /// The jobs of the saver, through DvdLibrary and ConfigurationManager. The settings file is one
    /// per machine, so these tests stay in one class, which xunit runs one test at a time, and each
    /// puts the settings back as it found them.
    /// </summary>
    public class DvdLibraryTests : IDisposable
    {
        /// <summary>
        /// The settings file, where ConfigurationManager writes it.
        /// </summary>
        private static readonly string SettingsFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MetaVideoEditorEvolved", "AddIn", "SaverDvdLibrary.config");

        /// <summary>
        /// The folder this test works in.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DvdLibraryTests", Guid.NewGuid().ToString());

        /// <summary>
        /// The machine's settings before the test, restored after it; null when there were none.
        /// </summary>
        private readonly byte[] settings;

        /// <summary>
        /// Initializes a new instance of the <see cref="DvdLibraryTests"/> class: creates the settings
        /// folder, as the host's install does, and a media folder.
        /// </summary>
        public DvdLibraryTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            Directory.CreateDirectory(Path.Combine(this.folder, "media"));
            this.settings = File.Exists(SettingsFile) ? File.ReadAllBytes(SettingsFile) : null;
        }

        /// <summary>
        /// Removes the test's folder and restores the machine's settings.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(this.folder, true);
            File.Delete(SettingsFile);
            if (this.settings != null)
            {
                File.WriteAllBytes(SettingsFile, this.settings);
            }
        }

        /// <summary>
        /// Loading with no settings file saves the defaults; saved settings are read back.
        /// </summary>
        [Fact]
        public void LoadSavesDefaultsThenReadsSavedSettings()
        {
            File.Delete(SettingsFile);
            new DvdLibrary();

            ConfigurationAddIn saved = ConfigurationManager.Deserialize();
            Assert.Equal(string.Empty, saved.InfoCacheFolder);
            Assert.Equal("Error", saved.TraceLevel);
            Assert.Equal(TracerLevel.Error, Tracer.TracerInstance.Level);
            Assert.Equal("DvdLibrarySaver", Tracer.TracerInstance.FileName);

            ConfigurationManager.Serialize(new ConfigurationAddIn() { InfoCacheFolder = string.Empty, TraceLevel = string.Empty });
            new DvdLibrary();
            Assert.Equal(TracerLevel.Debug, Tracer.TracerInstance.Level);
        }

        /// <summary>
        /// SaveMovie writes the dvdid file in the folder given, or in the folder of the file given,
        /// and no info file while no cache folder is set.
        /// </summary>
        [Fact]
        public void SaveMovieWritesDvdIdFileInTheMediaFolder()
        {
            DvdLibrary saver = this.Load(string.Empty);
            string media = Path.Combine(this.folder, "media");
            string dvdIdFile = Path.Combine(media, "mvee.dvdid.xml");

            saver.SaveMovie(media, new Movie() { Title = "Alien" });
            Disc disc = Read<Disc>(dvdIdFile);
            Assert.Equal("Alien", disc.Name);
            Guid.Parse(disc.ID);

            File.Delete(dvdIdFile);
            File.WriteAllText(Path.Combine(media, "movie.avi"), string.Empty);
            saver.SaveMovie(Path.Combine(media, "movie.avi"), new Movie() { Title = "Aliens" });
            disc = Read<Disc>(dvdIdFile);
            Assert.Equal("Aliens", disc.Name);
            Assert.Equal(2, Directory.GetFiles(media).Length);

            // An empty cache folder would put the info file in the current folder.
            Assert.False(File.Exists(disc.ID + ".xml"));
        }

        /// <summary>
        /// With a cache folder, SaveMovie writes the info file there and the artwork beside the media.
        /// </summary>
        [Fact]
        public async Task SaveMovieWithCacheFolderWritesInfoFileAndArtwork()
        {
            string cache = Directory.CreateDirectory(Path.Combine(this.folder, "cache")).FullName;
            string media = Path.Combine(this.folder, "media");
            DvdLibrary saver = this.Load(cache);
            File.WriteAllText(Path.Combine(media, "folder.jpg"), "old");
            File.WriteAllText(Path.Combine(media, "backdrop7.jpg"), "old");
            string poster = this.MakeImage("poster.jpg", 10, 15);
            string backdrop = this.MakeImage("backdrop-a.jpg", 20, 10);
            string backdrop1 = this.MakeImage("backdrop-b.jpg", 30, 10);

            Movie movie = new Movie()
            {
                Title = "Alien",
                Overview = "In space no one can hear you scream.",
                MPAARating = "R",
                Year = 1979,
                Duration = 117,
            };
            movie.Studios.AddRange(new[] { "Brandywine", "Fox" });
            movie.Genres.AddRange(new[] { "Horror", "Sci-Fi" });
            movie.CastMembers.Add(new Person() { FullName = "Sigourney Weaver", Activity = "Actor" });
            movie.CastMembers.Add(new Person() { FullName = "Ridley Scott", Activity = "Director" });
            movie.CastMembers.Add(new Person() { FullName = "Dan O'Bannon", Activity = "Writer" });
            movie.CastMembers.Add(new Person() { FullName = "Tom Skerritt", Activity = "actress" });
            movie.Posters.Add(new Uri(poster));
            movie.Backdrops.Add(new Uri(backdrop));
            movie.Backdrops.Add(new Uri(backdrop1));
            saver.SaveMovie(media, movie);

            string id = Read<Disc>(Path.Combine(media, "mvee.dvdid.xml")).ID;
            METADATA info = Read<METADATA>(Path.Combine(cache, id + ".xml"));
            Assert.Equal(id, info.DvdId);
            Assert.Equal("Brandywine;Fox", info.MDRDVD.studio);
            Assert.Equal("Horror;Sci-Fi", info.MDRDVD.genre);
            Assert.Equal("Sigourney Weaver;Tom Skerritt", info.MDRDVD.leadPerformer);
            Assert.Equal("Ridley Scott", info.MDRDVD.director);
            Assert.Equal("R", info.MDRDVD.MPAARating);
            Assert.Equal("1979 01 01", info.MDRDVD.releaseDate);
            Assert.Equal("117", info.MDRDVD.duration);
            Assert.Equal("Alien", info.MDRDVD.dvdTitle);
            Assert.Equal("Alien", info.MDRDVD.title.titleTitle);
            Assert.Equal(movie.Overview, info.MDRDVD.title.synopsis);
            Assert.Equal(File.ReadAllBytes(poster), File.ReadAllBytes(Path.Combine(media, "folder.jpg")));
            Assert.Equal(File.ReadAllBytes(backdrop), File.ReadAllBytes(Path.Combine(media, "backdrop.jpg")));
            Assert.Equal(File.ReadAllBytes(backdrop1), File.ReadAllBytes(Path.Combine(media, "backdrop1.jpg")));
            Assert.False(File.Exists(Path.Combine(media, "backdrop7.jpg")));

            // An http poster is downloaded; a movie with no year gets no release date.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            HttpListener server = new HttpListener();
            server.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            server.Start();
            Task serve = Task.Run(() =>
            {
                HttpListenerContext context = server.GetContext();
                byte[] image = File.ReadAllBytes(this.MakeImage("served.jpg", 12, 8));
                context.Response.OutputStream.Write(image, 0, image.Length);
                context.Response.Close();
            });
            Movie downloaded = new Movie() { Title = "Alien" };
            downloaded.Posters.Add(new Uri(string.Format("http://127.0.0.1:{0}/poster.jpg", port)));
            saver.SaveMovie(media, downloaded);
            await serve;
            server.Stop();

            id = Read<Disc>(Path.Combine(media, "mvee.dvdid.xml")).ID;
            Assert.Null(Read<METADATA>(Path.Combine(cache, id + ".xml")).MDRDVD.releaseDate);
            using (Image image = Image.FromFile(Path.Combine(media, "folder.jpg")))
            {
                Assert.Equal(new Size(12, 8), image.Size);
            }

            Assert.False(File.Exists(Path.Combine(media, "backdrop.jpg")));
        }

        /// <summary>
        /// A cache folder that does not exist: SaveMovie traces the error and rethrows it.
        /// </summary>
        [Fact]
        public void SaveMovieTracesAndRethrowsAnError()
        {
            string traceFile = Path.Combine(Path.GetTempPath(), "DvdLibrarySaver.log");
            File.Delete(traceFile);
            DvdLibrary saver = this.Load(Path.Combine(this.folder, "missing"));

            Exception error = Assert.Throws<DirectoryNotFoundException>(() => saver.SaveMovie(Path.Combine(this.folder, "media"), new Movie() { Title = "Alien" }));
            string trace = File.ReadAllText(traceFile);
            Assert.Contains("Exception in the saver dvd library", trace);
            Assert.Contains(error.Message, trace);
        }

        /// <summary>
        /// Reads an XML file.
        /// </summary>
        /// <typeparam name="T">The type of its root.</typeparam>
        /// <param name="path">The path.</param>
        /// <returns>The object read.</returns>
        private static T Read<T>(string path)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Saves settings with the cache folder and loads the saver.
        /// </summary>
        /// <param name="infoCacheFolder">The info cache folder.</param>
        /// <returns>The saver.</returns>
        private DvdLibrary Load(string infoCacheFolder)
        {
            ConfigurationManager.Serialize(new ConfigurationAddIn() { InfoCacheFolder = infoCacheFolder, TraceLevel = "Error" });
            return new DvdLibrary();
        }

        /// <summary>
        /// Makes a JPEG image in the test's folder.
        /// </summary>
        /// <param name="name">The file name.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <returns>The path.</returns>
        private string MakeImage(string name, int width, int height)
        {
            string path = Path.Combine(this.folder, name);
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                bitmap.Save(path, ImageFormat.Jpeg);
            }

            return path;
        }
    }
}

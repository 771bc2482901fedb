namespace DvdLibraryHost
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using MetaVideoEditorEvolved.AddIn.Entity;
    using SaverDvdLibrary;

    /// <summary>
    /// Does the host program's part: creates the saver and hands it a movie, or opens its options.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The usage line.
        /// </summary>
        private const string Usage = "usage: DvdLibraryHost <folder or file> [Title=|Year=|Rating=|Duration=|Overview=|Studio=|Genre=|Cast=name|activity|Poster=|Backdrop=value]... | --options";

        /// <summary>
        /// Saves the movie given on the command line.
        /// </summary>
        /// <param name="args">The media location, then one Name=value argument per field.</param>
        /// <returns>0 when done; 1 on a wrong command line.</returns>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine(Usage);
                return 1;
            }

            // The host's install creates the folder that the settings are written into.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MetaVideoEditorEvolved", "AddIn"));
            DvdLibrary saver = new DvdLibrary();
            if (args[0] == "--options")
            {
                if (saver.HasOption())
                {
                    saver.ShowOption();
                }

                return 0;
            }

            Movie movie = new Movie();
            foreach (string argument in args.Skip(1))
            {
                string[] pair = argument.Split(new[] { '=' }, 2);
                string value = pair.Length == 2 ? pair[1] : null;
                switch (value == null ? null : pair[0])
                {
                    case "Title": movie.Title = value; break;
                    case "Year": movie.Year = int.Parse(value); break;
                    case "Rating": movie.MPAARating = value; break;
                    case "Duration": movie.Duration = int.Parse(value); break;
                    case "Overview": movie.Overview = value; break;
                    case "Studio": movie.Studios.Add(value); break;
                    case "Genre": movie.Genres.Add(value); break;
                    case "Cast":
                        string[] person = value.Split('|');
                        movie.CastMembers.Add(new Person() { FullName = person[0], Activity = person.Length > 1 ? person[1] : string.Empty });
                        break;
                    case "Poster": movie.Posters.Add(ToUri(value)); break;
                    case "Backdrop": movie.Backdrops.Add(ToUri(value)); break;
                    default:
                        Console.WriteLine(Usage);
                        return 1;
                }
            }

            saver.SaveMovie(args[0], movie);

            string folder = File.Exists(args[0]) ? Path.GetDirectoryName(Path.GetFullPath(args[0])) : Path.GetFullPath(args[0]);
            string dvdIdFile = Path.Combine(folder, "mvee.dvdid.xml");
            Console.WriteLine("Written: " + dvdIdFile);
            string infoCacheFolder = ConfigurationManager.Deserialize().InfoCacheFolder;
            if (!string.IsNullOrEmpty(infoCacheFolder))
            {
                using (StreamReader reader = new StreamReader(dvdIdFile))
                {
                    Disc disc = (Disc)new XmlSerializer(typeof(Disc)).Deserialize(reader);
                    Console.WriteLine("Written: " + Path.Combine(infoCacheFolder, disc.ID + ".xml"));
                }

                foreach (string image in Directory.GetFiles(folder, "*.jpg").Where(f => Path.GetFileName(f) == "folder.jpg" || Path.GetFileName(f).StartsWith("backdrop")))
                {
                    Console.WriteLine("Written: " + image);
                }
            }

            return 0;
        }

        /// <summary>
        /// Makes the URI of an http URL or of a file path.
        /// </summary>
        /// <param name="value">The URL or the path.</param>
        /// <returns>The URI.</returns>
        private static Uri ToUri(string value)
        {
            return value.StartsWith("http") ? new Uri(value) : new Uri(Path.GetFullPath(value));
        }
    }
}

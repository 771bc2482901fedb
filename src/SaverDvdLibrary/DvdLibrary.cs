namespace SaverDvdLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using MetaVideoEditorEvolved.AddIn.AddInViews;
    using MetaVideoEditorEvolved.AddIn.Entity;
    using MetaVideoEditorEvolved.Helper;

    /// <summary>
    /// The Dvd library saver
    /// </summary>
    [System.AddIn.AddIn("Dvd Library Saver", Version = "1.0.0.0",
        Description = "Dvd Library Saver",
        Publisher = "Example Publisher")]
    public class DvdLibrary : SaverView
    {
        /// <summary>
        /// The configuration
        /// </summary>
        private ConfigurationAddIn configurationAddIn;

        /// <summary>
        /// Initializes a new instance of the <see cref="DvdLibrary"/> class.
        /// </summary>
        public DvdLibrary()
            : base()
        {
            this.configurationAddIn = ConfigurationManager.Deserialize();
            if (this.configurationAddIn == null)
            {
                this.configurationAddIn = new ConfigurationAddIn();
                this.configurationAddIn.InfoCacheFolder = string.Empty;
                this.configurationAddIn.TraceLevel = TracerLevel.Error.ToString();

                ConfigurationManager.Serialize(this.configurationAddIn);
            }

            Tracer.TracerInstance.Level = 
                string.IsNullOrEmpty(this.configurationAddIn.TraceLevel) ? 
                    TracerLevel.Debug : 
                    (TracerLevel)Enum.Parse(typeof(TracerLevel), this.configurationAddIn.TraceLevel);
            Tracer.TracerInstance.FileName = "DvdLibrarySaver";
        }

        /// <summary>
        /// Saves the episode.
        /// </summary>
        /// <param name="mediaLocation">The media location.</param>
        /// <param name="episode">The episode to save.</param>
        public override void SaveEpisode(string mediaLocation, Episode episode)
        {
        }

        /// <summary>
        /// Saves the movie.
        /// </summary>
        /// <param name="mediaLocation">The media location.</param>
        /// <param name="movie">The movie to save.</param>
        public override void SaveMovie(string mediaLocation, Movie movie)
        {
            try
            {
                // find the location of the media to save the xml to the right destination
                DirectoryInfo parentLocation = new DirectoryInfo(mediaLocation);
                if (File.Exists(mediaLocation))
                {
                    parentLocation = parentLocation.Parent;
                }

                // create the disc
                Disc disc = new Disc() { ID = Guid.NewGuid().ToString(), Name = movie.Title };

                // save the dvd file
                using (StreamWriter writer = new StreamWriter(Path.Combine(parentLocation.FullName, @"mvee.dvdid.xml")))
                {
                    new XmlSerializer(typeof(Disc)).Serialize(writer, disc);
                }

                // prepare all the data for the info file
                if (!String.IsNullOrEmpty(this.configurationAddIn.InfoCacheFolder))
                {
                    METADATA info = new METADATA();
                    info.DvdId = disc.ID;
                    info.NeedsAttribution = true;
                    info.MDRDVD = new METADATAMDRDVD();
                    info.MDRDVD.MetadataExpires = DateTime.MinValue; //AMG Metadata Entries do not expire.
                    info.MDRDVD.version = 5.0m;
                    info.MDRDVD.dvdTitle = movie.Title;

                    string studio = string.Empty;
                    foreach (var studioItem in movie.Studios)
                    {
                        studio += studioItem + ";";
                    }

                    if (!String.IsNullOrEmpty(studio))
                    {
                        studio = studio.Substring(0, studio.Length - 1);
                    }

                    info.MDRDVD.studio = studio;

                    string leadPerformer = string.Empty;
                    foreach (var actor in from movieMember in movie.CastMembers
                                          where movieMember.Activity.ToLower().Contains("act")
                                          select movieMember)
                    {
                        leadPerformer += actor.FullName + ";";
                    }

                    if (!String.IsNullOrEmpty(leadPerformer))
                    {
                        leadPerformer = leadPerformer.Substring(0, leadPerformer.Length - 1);
                    }

                    info.MDRDVD.leadPerformer = leadPerformer;

                    string director = string.Empty;

                    foreach (var directorItem in from movieMember in movie.CastMembers
                                                 where movieMember.Activity.ToLower().Contains("dir")
                                                 select movieMember)
                    {
                        director += directorItem.FullName + ";";
                    }

                    if (!String.IsNullOrEmpty(director))
                    {
                        director = director.Substring(0, director.Length - 1);
                    }

                    info.MDRDVD.director = director;
                    info.MDRDVD.MPAARating = movie.MPAARating;
                    if (movie.Year != 0)
                    {
                        info.MDRDVD.releaseDate = movie.Year + " 01 01";
                    }

                    string genre = string.Empty;
                    foreach (var genreItem in movie.Genres)
                    {
                        genre += genreItem + ";";
                    }

                    if (!String.IsNullOrEmpty(genre))
                    {
                        genre = genre.Substring(0, genre.Length - 1);
                    }

                    info.MDRDVD.genre = genre;
                    info.MDRDVD.duration = movie.Duration.ToString();
                    info.MDRDVD.title = new METADATAMDRDVDTitle();
                    info.MDRDVD.title.titleTitle = movie.Title;
                    info.MDRDVD.title.synopsis = movie.Overview;

                    // store the file in the cache
                    using (StreamWriter writer = new StreamWriter(Path.Combine(this.configurationAddIn.InfoCacheFolder, disc.ID + ".xml")))
                    {
                        new XmlSerializer(typeof(METADATA)).Serialize(writer, info);
                    }

                    // finally save the images
                    SaveImage(parentLocation.FullName, movie.Posters, movie.Backdrops, new List<Uri>());
                }
            }
            catch (Exception ex)
            {
                Tracer.TracerInstance.TraceError("Exception in the saver dvd library", ex);
                throw;
            }
        }

        /// <summary>
        /// Saves the season.
        /// </summary>
        /// <param name="mediaLocation">The media location.</param>
        /// <param name="season">The season to save.</param>
        public override void SaveSeason(string mediaLocation, Season season)
        {
        }

        /// <summary>
        /// Saves the serie.
        /// </summary>
        /// <param name="mediaLocation">The media location.</param>
        /// <param name="serie">The serie.</param>
        public override void SaveSerie(string mediaLocation, Serie serie)
        {
        }

        /// <summary>
        /// Shows the option.
        /// </summary>
        public override void ShowOption()
        {
            new Option(this.configurationAddIn).ShowDialog();
        }

        /// <summary>
        /// Determines whether this instance has option.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance has option; otherwise, <c>false</c>.
        /// </returns>
        public override bool HasOption()
        {
            return true;
        }

        /// <summary>
        /// Saves the image.
        /// </summary>
        /// <param name="mediaLocation">The media location.</param>
        /// <param name="poster">The poster.</param>
        /// <param name="backdrops">The backdrops.</param>
        /// <param name="banner">The banner.</param>
        private void SaveImage(string mediaLocation, List<Uri> poster, List<Uri> backdrops, List<Uri> banner)
        {
            // delete all previous artwork
            if (File.Exists(Path.Combine(mediaLocation, "folder.jpg")))
            {
                File.Delete(Path.Combine(mediaLocation, "folder.jpg"));
            }

            DirectoryInfo directoryInfo = new DirectoryInfo(mediaLocation);
            foreach (FileInfo file in directoryInfo.GetFiles("backdrop*"))
            {
                // delete all backdrop
                File.Delete(file.FullName);
            }

            // then update
            foreach (Uri posterUri in poster)
            {
                if (posterUri.AbsoluteUri.Contains("http"))
                {
                    Image image = DownloadManager.RetrieveImage(posterUri.AbsoluteUri);
                    if (image == null)
                    {
                        continue;
                    }

                    image.Save(Path.Combine(mediaLocation, "folder.jpg"));
                    image.Dispose();
                    break;
                }

                File.Copy(posterUri.LocalPath, Path.Combine(mediaLocation, "folder.jpg"), true);
                break;
            }

            if (backdrops.Any())
            {
                for (int i = 0; i < backdrops.Count; i++)
                {
                    string fileName = i == 0 ? "backdrop.jpg" : string.Format("backdrop{0}.jpg", i);
                    if (backdrops[i].AbsoluteUri.Contains("http"))
                    {
                        Image image = DownloadManager.RetrieveImage(backdrops[i].AbsoluteUri);
                        if (image != null)
                        {
                            image.Save(Path.Combine(mediaLocation, fileName));
                            image.Dispose();
                        }
                    }
                    else
                    {
                        File.Copy(backdrops[i].LocalPath, Path.Combine(mediaLocation, fileName), true);
                    }
                }

                if (banner.Any())
                {
                    string url = banner.First().AbsoluteUri;
                        if (url.Contains("http"))
                        {
                            Image image = DownloadManager.RetrieveImage(url);
                            if (image != null)
                            {
                                image.Save(Path.Combine(mediaLocation, "banner.jpg"));
                                image.Dispose();
                            }
                        }
                        else
                        {
                            File.Copy(banner.First().LocalPath, Path.Combine(mediaLocation, "banner.jpg"), true);
                        }
                }
            }
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class METADATA
{

    private METADATAMDRDVD mDRDVDField;

    private bool needsAttributionField;

    private string dvdIdField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("MDR-DVD")]
    public METADATAMDRDVD MDRDVD
    {
        get
        {
            return this.mDRDVDField;
        }
        set
        {
            this.mDRDVDField = value;
        }
    }

    /// <remarks/>
    public bool NeedsAttribution
    {
        get
        {
            return this.needsAttributionField;
        }
        set
        {
            this.needsAttributionField = value;
        }
    }

    /// <remarks/>
    public string DvdId
    {
        get
        {
            return this.dvdIdField;
        }
        set
        {
            this.dvdIdField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class METADATAMDRDVD
{
    private System.DateTime metadataExpiresField;
    private decimal versionField;
    private string dvdTitleField;
    private string studioField;
    private string leadPerformerField;
    private string directorField;
    private string mPAARatingField;
    private string languageField;
    private string releaseDateField;
    private string genreField;
    private string largeCoverParamsField;
    private string smallCoverParamsField;
    private string dataProviderField;
    private string durationField;

    private METADATAMDRDVDTitle titleField;

    /// <remarks/>
    public System.DateTime MetadataExpires
    {
        get
        {
            return this.metadataExpiresField;
        }
        set
        {
            this.metadataExpiresField = value;
        }
    }

    /// <remarks/>
    public decimal version
    {
        get
        {
            return this.versionField;
        }
        set
        {
            this.versionField = value;
        }
    }

    /// <remarks/>
    public string dvdTitle
    {
        get
        {
            return this.dvdTitleField;
        }
        set
        {
            this.dvdTitleField = value;
        }
    }

    /// <remarks/>
    public string studio
    {
        get
        {
            return this.studioField;
        }
        set
        {
            this.studioField = value;
        }
    }

    /// <remarks/>
    public string leadPerformer
    {
        get
        {
            return this.leadPerformerField;
        }
        set
        {
            this.leadPerformerField = value;
        }
    }

    /// <remarks/>
    public string director
    {
        get
        {
            return this.directorField;
        }
        set
        {
            this.directorField = value;
        }
    }

    /// <remarks/>
    public string MPAARating
    {
        get
        {
            return this.mPAARatingField;
        }
        set
        {
            this.mPAARatingField = value;
        }
    }

    /// <remarks/>
    public string language
    {
        get
        {
            return this.languageField;
        }
        set
        {
            this.languageField = value;
        }
    }

    /// <remarks/>
    public string releaseDate
    {
        get
        {
            return this.releaseDateField;
        }
        set
        {
            this.releaseDateField = value;
        }
    }

    /// <remarks/>
    public string genre
    {
        get
        {
            return this.genreField;
        }
        set
        {
            this.genreField = value;
        }
    }

    /// <remarks/>
    public string largeCoverParams
    {
        get
        {
            return this.largeCoverParamsField;
        }
        set
        {
            this.largeCoverParamsField = value;
        }
    }

    /// <remarks/>
    public string smallCoverParams
    {
        get
        {
            return this.smallCoverParamsField;
        }
        set
        {
            this.smallCoverParamsField = value;
        }
    }

    /// <remarks/>
    public string dataProvider
    {
        get
        {
            return this.dataProviderField;
        }
        set
        {
            this.dataProviderField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string duration
    {
        get
        {
            return this.durationField;
        }
        set
        {
            this.durationField = value;
        }
    }

    /// <remarks/>
    public METADATAMDRDVDTitle title
    {
        get
        {
            return this.titleField;
        }
        set
        {
            this.titleField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class METADATAMDRDVDTitle
{
    private string titleNumField;
    private string titleTitleField;
    private string studioField;
    private string directorField;
    private string leadPerformerField;
    private string mPAARatingField;
    private string genreField;
    private string synopsisField;

    private METADATAMDRDVDTitleChapter[] chapterField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string titleNum
    {
        get
        {
            return this.titleNumField;
        }
        set
        {
            this.titleNumField = value;
        }
    }

    /// <remarks/>
    public string titleTitle
    {
        get
        {
            return this.titleTitleField;
        }
        set
        {
            this.titleTitleField = value;
        }
    }

    /// <remarks/>
    public string studio
    {
        get
        {
            return this.studioField;
        }
        set
        {
            this.studioField = value;
        }
    }

    /// <remarks/>
    public string director
    {
        get
        {
            return this.directorField;
        }
        set
        {
            this.directorField = value;
        }
    }

    /// <remarks/>
    public string leadPerformer
    {
        get
        {
            return this.leadPerformerField;
        }
        set
        {
            this.leadPerformerField = value;
        }
    }

    /// <remarks/>
    public string MPAARating
    {
        get
        {
            return this.mPAARatingField;
        }
        set
        {
            this.mPAARatingField = value;
        }
    }

    /// <remarks/>
    public string genre
    {
        get
        {
            return this.genreField;
        }
        set
        {
            this.genreField = value;
        }
    }

    /// <remarks/>
    public string synopsis
    {
        get
        {
            return this.synopsisField;
        }
        set
        {
            this.synopsisField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("chapter")]
    public METADATAMDRDVDTitleChapter[] chapter
    {
        get
        {
            return this.chapterField;
        }
        set
        {
            this.chapterField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class METADATAMDRDVDTitleChapter
{

    private string chapterNumField;

    private string chapterTitleField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string chapterNum
    {
        get
        {
            return this.chapterNumField;
        }
        set
        {
            this.chapterNumField = value;
        }
    }

    /// <remarks/>
    public string chapterTitle
    {
        get
        {
            return this.chapterTitleField;
        }
        set
        {
            this.chapterTitleField = value;
        }
    }
}

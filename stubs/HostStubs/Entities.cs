// Stands in for the host program: the entities that the host hands to its savers.
namespace MetaVideoEditorEvolved.AddIn.Entity
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A movie as the host edited it.
    /// </summary>
    public class Movie
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Movie"/> class.
        /// </summary>
        public Movie()
        {
            this.Studios = new List<string>();
            this.Genres = new List<string>();
            this.CastMembers = new List<Person>();
            this.Posters = new List<Uri>();
            this.Backdrops = new List<Uri>();
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the overview.
        /// </summary>
        public string Overview { get; set; }

        /// <summary>
        /// Gets or sets the MPAA rating.
        /// </summary>
        public string MPAARating { get; set; }

        /// <summary>
        /// Gets or sets the year.
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// Gets or sets the duration in minutes.
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// Gets or sets the studios.
        /// </summary>
        public List<string> Studios { get; set; }

        /// <summary>
        /// Gets or sets the genres.
        /// </summary>
        public List<string> Genres { get; set; }

        /// <summary>
        /// Gets or sets the cast members.
        /// </summary>
        public List<Person> CastMembers { get; set; }

        /// <summary>
        /// Gets or sets the posters.
        /// </summary>
        public List<Uri> Posters { get; set; }

        /// <summary>
        /// Gets or sets the backdrops.
        /// </summary>
        public List<Uri> Backdrops { get; set; }
    }

    /// <summary>
    /// A member of the cast or crew.
    /// </summary>
    public class Person
    {
        /// <summary>
        /// Gets or sets the full name.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Gets or sets the activity, such as Actor or Director.
        /// </summary>
        public string Activity { get; set; }
    }

    /// <summary>
    /// An episode.
    /// </summary>
    public class Episode
    {
    }

    /// <summary>
    /// A season.
    /// </summary>
    public class Season
    {
    }

    /// <summary>
    /// A serie.
    /// </summary>
    public class Serie
    {
    }
}

// Stands in for the host program: the add-in view that the host loads savers through.
namespace MetaVideoEditorEvolved.AddIn.AddInViews
{
    using MetaVideoEditorEvolved.AddIn.Entity;

    /// <summary>
    /// The view of a saver add-in, as the host calls it.
    /// </summary>
    public abstract class SaverView
    {
        /// <summary>
        /// Saves the episode.
        /// </summary>
        /// <param name="mediaLocation">The media location.</param>
        /// <param name="episode">The episode to save.</param>
        public abstract void SaveEpisode(string mediaLocation, Episode episode);

        /// <summary>
        /// Saves the movie.
        /// </summary>
        /// <param name="mediaLocation">The media location.</param>
        /// <param name="movie">The movie to save.</param>
        public abstract void SaveMovie(string mediaLocation, Movie movie);

        /// <summary>
        /// Saves the season.
        /// </summary>
        /// <param name="mediaLocation">The media location.</param>
        /// <param name="season">The season to save.</param>
        public abstract void SaveSeason(string mediaLocation, Season season);

        /// <summary>
        /// Saves the serie.
        /// </summary>
        /// <param name="mediaLocation">The media location.</param>
        /// <param name="serie">The serie to save.</param>
        public abstract void SaveSerie(string mediaLocation, Serie serie);

        /// <summary>
        /// Shows the option.
        /// </summary>
        public abstract void ShowOption();

        /// <summary>
        /// Determines whether this saver has options.
        /// </summary>
        /// <returns><c>true</c> if it has options; otherwise, <c>false</c>.</returns>
        public abstract bool HasOption();
    }
}

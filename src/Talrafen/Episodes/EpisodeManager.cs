/*
 * Static state holding the running episode; CurrentEpisode stays null until BeginEpisode sets it.
 */
namespace Talrafen.Episodes
{
    public class EpisodeManager
    {
        public static EpisodeDefinition CurrentEpisode { get; private set; }

        public static void BeginEpisode(EpisodeDefinition definition) {
            CurrentEpisode = definition;
        }
    }
}

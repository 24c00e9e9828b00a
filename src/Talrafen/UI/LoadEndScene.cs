/*
 * Chooses the scene to load: the End scene when the save game records every episode of the
 * assigned collection as completed, otherwise the Menu scene.
 */
using UnityEngine;
using Talrafen.Episodes;
using Talrafen.Savegame;
using Talrafen.SceneManagement;

namespace Talrafen.UI
{
    public class LoadEndScene : MonoBehaviour
    {
        [SerializeField] private EpisodeCollection _episodeCollection;

        private void Awake()
        {
        }

        public void Do()
        {
            bool allEpisodesCompleted = true;

            foreach ( EpisodeDefinition episode in _episodeCollection.Episodes )
            {
                if ( !SaveGame.HasCompletedEpisode(episode) )
                {
                    allEpisodesCompleted = false;
                    // One uncompleted episode decides the result, so the loop stops there; an
                    // empty collection keeps the flag true and loads End.
                    break;
                }
            }

		if ( allEpisodesCompleted )
		{
			SceneManagement.SceneManagement.LoadSceneDirect( SceneNames.End );
		}
		else
		{
			SceneManagement.SceneManagement.LoadSceneDirect( SceneNames.Menu );
		}
	}
}
}

/*
 * Groups episode definitions into one asset so they can be listed together from a single
 * reference.
 */
namespace Talrafen.Episodes
{
    using UnityEngine;

#pragma warning disable CS0649

    [CreateAssetMenu(fileName = "Episode Collection", menuName = "WWW/Episode Collection")]
    public class EpisodeCollection : ScriptableObject
    {
        public EpisodeDefinition[] Episodes;
    }
}

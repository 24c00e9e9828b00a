/*
 * Describes one episode as an editor-made asset: the scene and hotspot to start at, icons, quest
 * and poster counts for progress display, learning goals and an optional decide game. Fields are
 * set in the inspector and read only through getters. The name is stored as a localization key and
 * translated when read, and the decide game is loaded from Resources by name only on request.
 */
namespace Talrafen.Episodes
{
    using I2.Loc;
    using UnityEngine;
    using Talrafen.Navigation;
    using Talrafen.SceneManagement;

    [CreateAssetMenu(fileName = "New Episode", menuName = "WWW/Episode Definition")]
    public class EpisodeDefinition : ScriptableObject
    {
        [Tooltip("ID of the episode (e.g E1) - has to be same as scene prefix!")]
        [SerializeField] private string id;
        [Tooltip("Name of the episode - has to be localization key!")]
        [SerializeField] private string episodeName;

        [Tooltip("Starting Scene")]
        [SerializeField] private SceneIndex startScene;
        [Tooltip("Starting Hotspot")]
        [SerializeField] private HotspotID startHotspotID;

        [Tooltip("Icon")]
        [SerializeField] private Sprite icon;
        [SerializeField] private Sprite panelIcon;
        [Tooltip("Locked Icon")]
        [SerializeField] private Sprite lockedIcon;
        [Tooltip("MainQuest Icon")]
        [SerializeField] private Sprite mainQuestIcon;

        [Tooltip("Number of main quests for progress display")]
        [SerializeField] private int numberOfMainQuests;
        [Tooltip("Number of side quests for progress display")]
        [SerializeField] private int numberOfSideQuests;
        [Tooltip("Number of posters for progress display")]
        [SerializeField] private int numberOfPosters;

        [SerializeField] private string[] learningGoals;

        [SerializeField] private string decideGameResource;

        public string Id { get { return this.id; } }
        /// <summary>
        /// The implicit conversion of LocalizedString to string looks the key up each time the
        /// property is read, so the result follows the current language.
        /// </summary>
        public string EpisodeName { get { return new LocalizedString(this.episodeName); } }

        public SceneIndex StartScene { get { return this.startScene; } }
        public HotspotID StartHotspotID { get { return this.startHotspotID; } }

        public Sprite Icon { get { return this.icon; } }
        public Sprite PanelIcon { get { return this.panelIcon; } }
        public Sprite LockedIcon { get { return this.lockedIcon; } }
        public Sprite MainQuestIcon { get { return this.mainQuestIcon; } }

        public int NumberOfMainQuests { get { return this.numberOfMainQuests; } }
        public int NumberOfSideQuests { get { return this.numberOfSideQuests; } }
        public int NumberOfPosters { get { return this.numberOfPosters; } }

        public string[] LearningGoals { get { return this.learningGoals; } }

        /// <summary>
        /// Null, empty and whitespace-only names all count as no game.
        /// </summary>
        public bool HasDecideGame { get { return !string.IsNullOrWhiteSpace(this.decideGameResource); } }

        /// <summary>
        /// Does not check HasDecideGame itself; Resources.Load returns null when no
        /// DecideDefinition exists at that path under a Resources folder.
        /// </summary>
        public DecideDefinition LoadDecideGame() {
            return Resources.Load<DecideDefinition>(this.decideGameResource);
        }
    }
}

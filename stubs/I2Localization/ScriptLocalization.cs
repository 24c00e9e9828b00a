// Stand-in for I2 Localization (I2.Loc), written for this project from the game's calls.
// I2 generates this class from the terms used in scripts: a term "A/B/Name" becomes ScriptLocalization.A_B.Name.
// Only the terms the game names are here.
namespace I2.Loc
{
    /// <summary>
    /// Each property hands its fixed term path to LocalizationManager.GetTranslation on every read,
    /// with no caching, just as I2's generated getters do.
    /// </summary>
    public static class ScriptLocalization
    {
        public static class General
        {
            public static string Yes { get { return LocalizationManager.GetTranslation("General/Yes"); } }
            public static string No { get { return LocalizationManager.GetTranslation("General/No"); } }
        }

        public static class General_EndScreen
        {
            public static string Subtitle { get { return LocalizationManager.GetTranslation("General/EndScreen/Subtitle"); } }
        }

        public static class General_ChapterSelection_RestartPrompt
        {
            public static string Text { get { return LocalizationManager.GetTranslation("General/ChapterSelection/RestartPrompt/Text"); } }
        }

        public static class General_ChapterSelection_Exit
        {
            public static string Text { get { return LocalizationManager.GetTranslation("General/ChapterSelection/Exit/Text"); } }
        }

        public static class General_Quit
        {
            public static string Prompt { get { return LocalizationManager.GetTranslation("General/Quit/Prompt"); } }
        }

        public static class General_Settings_Display_ScreenMode
        {
            public static string Fullscreen { get { return LocalizationManager.GetTranslation("General/Settings/Display/ScreenMode/Fullscreen"); } }
            public static string Windowed { get { return LocalizationManager.GetTranslation("General/Settings/Display/ScreenMode/Windowed"); } }
        }

        public static class General_QuestLog_Notification
        {
            public static string StartedNotification { get { return LocalizationManager.GetTranslation("General/QuestLog/Notification/StartedNotification"); } }
            public static string CompletedNotification { get { return LocalizationManager.GetTranslation("General/QuestLog/Notification/CompletedNotification"); } }
        }
    }
}

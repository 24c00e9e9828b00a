/*
 * Static relay letting any code notify in-assembly subscribers of achievementChanged; triggering
 * it with no subscribers does nothing.
 */
using System;

namespace Talrafen.Achievements.Gameplay
{
    public static class AchievementListener
    {
        internal static Action achievementChanged;
        
        public static void TriggerAchievementChanged()
        {
            achievementChanged?.Invoke();
        }
    }
}

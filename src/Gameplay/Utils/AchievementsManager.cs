/*
 * Reports finished achievements to the platform's social service after a win. checkForAchievements
 * always reports the first-win achievement. It reports the three-star achievement when the current
 * level earned exactly three stars. It then walks the IQ levels from zero to
 * LevelManager.maxIqLevelIndex and reports a level's achievement when that level's last tree level
 * has a status above zero. The three report methods each send one helper achievement on their own.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms; 
using UnityEngine.SocialPlatforms.GameCenter; 

namespace Gameplay.Utils
{
    public class AchievementsManager
    {
        /// <summary>
        /// These strings go unchanged to Social.ReportProgress as achievement IDs, so they must
        /// match the IDs set up on the platform.
        /// </summary>
        static string firstWinID = "ACHIEVEMENT_ID_FIRST_WIN";
        static string firstThreeStars = "ACHIEVEMENT_ID_FIRST_THREE_STARS";

        static string iqOnePassed = "ACHIEVEMENT_ID_IQ_1";
        static string iqTwoPassed = "ACHIEVEMENT_ID_IQ_2";
        static string iqThreePassed = "ACHIEVEMENT_ID_IQ_3";
        static string iqFourPassed = "ACHIEVEMENT_ID_IQ_4";
        static string iqFivePassed = "ACHIEVEMENT_ID_IQ_5";
        static string iqSixPassed = "ACHIEVEMENT_ID_IQ_6";
        static string iqSevenPassed = "ACHIEVEMENT_ID_IQ_7";
        static string iqEightPassed = "ACHIEVEMENT_ID_IQ_8";
        static string iqNinePassed = "ACHIEVEMENT_ID_IQ_9";
        static string iqTenPassed = "ACHIEVEMENT_ID_IQ_10";

        static string numbersEliminator = "ACHIEVEMENT_ID_NUMBERS_ELIMINATOR";
        static string revealSummationHelps = "ACHIEVEMENT_ID_REVEAL_SUMMATION";
        static string slowingDownHelps = "ACHIEVEMENT_ID_SLOWING_DOWN";

        public static void checkForAchievements(PlayerSave playerSave, LevelManager levelManager)
        {
            // Progress 100 marks an achievement as fully earned, and the null callback means the
            // result of the report is not checked.
            Social.ReportProgress(firstWinID, 100.0f, null);

            if (levelManager.getCurrentLevelStars() == 3)
            {
                Social.ReportProgress(firstThreeStars, 100.0f, null);
            }

            bool unlocked = false;

            // The bound is inclusive, so maxIqLevelIndex itself is checked; only indices 0 to 9
            // have a case below, and a higher index reports nothing.
            for (int i = 0; i <= LevelManager.maxIqLevelIndex; i++)
            {
                // An IQ level counts as passed when its tree level at maxTreeLevelIndex has a
                // status above zero; for example, a status of 1 reports that level's achievement,
                // and passed levels are reported again on every call.
                unlocked = levelManager.getTreeLevelStatus(i, LevelManager.maxTreeLevelIndex) > 0;

                if (unlocked)
                {
                    switch (i)
                    {

                        case 0:
                            Social.ReportProgress(iqOnePassed, 100.0f, null);
                            break;
                        case 1:
                            Social.ReportProgress(iqTwoPassed, 100.0f, null);
                            break;
                        case 2:
                            Social.ReportProgress(iqThreePassed, 100.0f, null);
                            break;
                        case 3:
                            Social.ReportProgress(iqFourPassed, 100.0f, null);
                            break;
                        case 4:
                            Social.ReportProgress(iqFivePassed, 100.0f, null);
                            break;
                        case 5:
                            Social.ReportProgress(iqSixPassed, 100.0f, null);
                            break;
                        case 6:
                            Social.ReportProgress(iqSevenPassed, 100.0f, null);
                            break;
                        case 7:
                            Social.ReportProgress(iqEightPassed, 100.0f, null);
                            break;
                        case 8:
                            Social.ReportProgress(iqNinePassed, 100.0f, null);
                            break;
                        case 9:
                            Social.ReportProgress(iqTenPassed, 100.0f, null);
                            break;
                    }
                }
            }
        }

        public static void reportSlowDownAchievement()
        {
            Social.ReportProgress(slowingDownHelps, 100.0f, null);
        }

        public static void reportEliminateAchievement()
        {
            Social.ReportProgress(numbersEliminator, 100.0f, null);
        }

        public static void reportRevealSummationAchievement()
        {
            Social.ReportProgress(revealSummationHelps, 100.0f, null);
        }
    }
}

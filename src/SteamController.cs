/*
 * Links the game's Achivement table to Steam user stats. When Steam is initialized, construction
 * registers result callbacks, backfills three exploration stats from PlayerPrefs keys, and
 * requests the current stats. When the stats arrive, each table entry's counter and unlocked flag
 * are read from Steam. An entry whose counter is -1 is a plain achievement; every other entry is a
 * progress stat named with a _STATS suffix. UnlockAchivement either increments that stat or sets
 * the achievement, then uploads. Each callback ignores results whose game ID differs from this
 * app's.
 */
using System.Collections.Generic;
using UnityEngine;
using Steamworks;
using CrossingSouls.Core;

public class SteamController : IAchivement
{
  private CGameID m_GameID;

  /// <summary>
  /// Holding the Callback objects in fields keeps them referenced; a collected callback would stop
  /// receiving results.
  /// </summary>
  private Callback<GameOverlayActivated_t> m_GameOverlayActivated;
  private Callback<UserAchievementStored_t> m_UserAchievementStored;
  private Callback<UserStatsReceived_t> m_UserStatsReceived;
  private Callback<UserStatsStored_t> m_UserStatsStored;

  public GameObject achivePrefab = default;
  private GameObject achivementStatus;

  public bool debug = true;
  public AchivementEnum achivement = AchivementEnum.ACHI_INV_VHS;

  public SteamController()
  {
    // Without Steam, every field stays default and no callbacks are registered.
    if (!SteamManager.Initialized)
    {
      return;
    }

    m_GameID = new CGameID(SteamUtils.GetAppID());
    m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
    m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
    m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
    SteamAchivementsChecker();
    SteamUserStats.RequestCurrentStats();
  }

  private void OnUserStatsStored(UserStatsStored_t pCallback)
  {
    if ((ulong)m_GameID == pCallback.m_nGameID)
    {
      if (pCallback.m_eResult == EResult.k_EResultOK)
      {
        Debug.Log("StoreStats - success");
      }
      else if (pCallback.m_eResult == EResult.k_EResultInvalidParam)
      {
        // Some values failed validation, so a success result for this game is built and passed to
        // OnUserStatsReceived, which re-reads every counter and flag from Steam.
        Debug.LogError("StoreStats - some failed to validate");
        UserStatsReceived_t userStatsReceived = default;
        userStatsReceived.m_eResult = EResult.k_EResultOK;
        userStatsReceived.m_nGameID = (ulong)m_GameID;
        OnUserStatsReceived(userStatsReceived);
      }
      else
      {
        Debug.LogError("StoreStats - failed, " + pCallback.m_eResult);
      }
    }
  }

  private void OnUserStatsReceived(UserStatsReceived_t pCallback)
  {
    if (!SteamManager.Initialized)
    {
      return;
    }

    if ((ulong)m_GameID == pCallback.m_nGameID)
    {
      if (pCallback.m_eResult == EResult.k_EResultOK)
      {
        Debug.Log("Received stats and achievements from Steam\n");

        foreach (KeyValuePair<AchivementEnum, Achivement> achive in Achivement.achivements)
        {
          Achivement achivement = achive.Value;
          // -1 marks an achievement without a counter, so only the other entries read a stat.
          if (achivement.currentAmount != -1)
          {
            // Stat names are the enum name plus _STATS; for example, ACHI_EXPL_4 reads
            // ACHI_EXPL_4_STATS.
            SteamUserStats.GetStat(achive.Key.ToString() + "_STATS", out achivement.currentAmount);
          }

          SteamUserStats.GetAchievement(achive.Key.ToString(), out achivement.achive);
        }
      }
      else
      {
        Debug.LogError("RequestStats - failed, " + pCallback.m_eResult);
      }

      // Logs progress for the three exploration entries backfilled by SteamAchivementsChecker. It
      // runs even after a failed request, showing whatever values the table already holds.
      Debug.Log(Achivement.achivements[AchivementEnum.ACHI_EXPL_4].achivementID + " - (" + Achivement.achivements[AchivementEnum.ACHI_EXPL_4].currentAmount + "/" + Achivement.achivements[AchivementEnum.ACHI_EXPL_4].objective + ")");
      Debug.Log(Achivement.achivements[AchivementEnum.ACHI_EXPL_7].achivementID + " - (" + Achivement.achivements[AchivementEnum.ACHI_EXPL_7].currentAmount + "/" + Achivement.achivements[AchivementEnum.ACHI_EXPL_7].objective + ")");
      Debug.Log(Achivement.achivements[AchivementEnum.ACHI_EXPL_11].achivementID + " - (" + Achivement.achivements[AchivementEnum.ACHI_EXPL_11].currentAmount + "/" + Achivement.achivements[AchivementEnum.ACHI_EXPL_11].objective + ")");
    }
  }

  private void OnAchievementStored(UserAchievementStored_t pCallback)
  {
    if ((ulong)m_GameID == pCallback.m_nGameID)
    {
      // A max progress of 0 marks a full unlock rather than a progress notice.
      if (pCallback.m_nMaxProgress == 0)
      {
        Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
      }
      else
      {
        Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
      }
    }
  }

  public void UnlockAchivement(AchivementEnum achivement)
  {
    Achivement achive = Achivement.achivements[achivement];

    // The counter goes up by one per call, and the increased value is what gets sent: a count of 2
    // is set to 3 on Steam.
    if (achive.currentAmount != -1)
    {
      SteamUserStats.SetStat(achivement.ToString() + "_STATS", ++achive.currentAmount);
    }
    else
    {
      SteamUserStats.SetAchievement(achivement.ToString());
    }

    // Every call uploads immediately.
    SteamUserStats.StoreStats();
  }

  /// <summary>
  /// Only sets the stat; StoreStats must be called afterwards to upload it.
  /// </summary>
  public void RestoreStat(AchivementEnum achivement, int count)
  {
    SteamUserStats.SetStat(achivement.ToString() + "_STATS", count);
  }

  public void StoreStats()
  {
    SteamUserStats.StoreStats();
  }

  /// <summary>
  /// ResetAllStats(true) clears achievements as well as stats. Fresh values are then requested, so
  /// the table refreshes through OnUserStatsReceived.
  /// </summary>
  public void ResetAchivements()
  {
    Debug.Log("Reset Steam Stats");
    SteamUserStats.ResetAllStats(true);
    SteamUserStats.RequestCurrentStats();
  }

  /// <summary>
  /// For each of three exploration achievements not yet unlocked, if every required PlayerPrefs key
  /// exists, writes the stat at its full count and uploads it. The counts are 6, 6 and 3, one per
  /// key checked.
  /// </summary>
  private void SteamAchivementsChecker()
  {
    // EXPLORATION_4 VOLVER
    bool VOLVER = PlayerPrefs.HasKey("Tomb 1") && PlayerPrefs.HasKey("Tomb 2") && PlayerPrefs.HasKey("Tomb 3") && PlayerPrefs.HasKey("Tomb 4") && PlayerPrefs.HasKey("Tomb 5") && PlayerPrefs.HasKey("Tomb 6");
    SteamUserStats.GetAchievement(AchivementEnum.ACHI_EXPL_4.ToString(), out bool hasAchivementExplorationVolver);
    if (!hasAchivementExplorationVolver)
    {
      if (VOLVER)
      {
        SteamUserStats.SetStat(AchivementEnum.ACHI_EXPL_4.ToString() + "_STATS", 6);
        SteamUserStats.StoreStats();
      }
    }

    // EXPLORATION_7 BIENVENIDO
    bool BIENVENIDO = PlayerPrefs.HasKey("Scripts1") && PlayerPrefs.HasKey("Scripts2") && PlayerPrefs.HasKey("Scripts3") && PlayerPrefs.HasKey("Scripts4") && PlayerPrefs.HasKey("Dragons") && PlayerPrefs.HasKey("OsisOhRus");
    SteamUserStats.GetAchievement(AchivementEnum.ACHI_EXPL_7.ToString(), out bool hasAchivementBienvenido);
    if (!hasAchivementBienvenido)
    {
      if (BIENVENIDO)
      {
        SteamUserStats.SetStat(AchivementEnum.ACHI_EXPL_7.ToString() + "_STATS", 6);
        SteamUserStats.StoreStats();
      }
    }

    // EXPLORATION_11 INFORME
    bool INFORME = PlayerPrefs.HasKey("Telescope") && PlayerPrefs.HasKey("WeirdPicture") && PlayerPrefs.HasKey("ZoomEmploye");
    SteamUserStats.GetAchievement(AchivementEnum.ACHI_EXPL_11.ToString(), out bool hasAchivementInforme);
    if (!hasAchivementInforme)
    {
      if (INFORME)
      {
        SteamUserStats.SetStat(AchivementEnum.ACHI_EXPL_11.ToString() + "_STATS", 3);
        SteamUserStats.StoreStats();
      }
    }
  }
}

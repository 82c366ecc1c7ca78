/*
 * Starts Steam through SteamManager, resets its stats and achievements, and marks six Tomb keys in
 * PlayerPrefs. The tests then check that SteamController counts those tombs into ACHI_EXPL_4,
 * unlocks counter and plain achievements, leaves Steam unchanged when it is not running, and
 * resets everything.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Steamworks;
using CrossingSouls.Core;
using Xunit;

public class SteamControllerTests
{
  public SteamControllerTests()
  {
    SceneManager.LoadScene("Test");
    new GameObject("Steam").AddComponent<SteamManager>();
    PlayerLoop.Step(0.1f);
    // Passing true also clears achievements, so each test starts from zero on the Steam side.
    SteamUserStats.ResetAllStats(true);
    SteamUserStats.RequestCurrentStats();
    // A new SteamController reads these six keys as the ACHI_EXPL_4 count of 6.
    foreach (string key in new[] { "Tomb 1", "Tomb 2", "Tomb 3", "Tomb 4", "Tomb 5", "Tomb 6" })
    {
      PlayerPrefs.SetInt(key, 1);
    }
  }

  private static Achivement Get(AchivementEnum achivement) => Achivement.achivements[achivement];

  [Fact]
  public void SteamRebuildsTheTombsStatAndUnlocksCountersAndPlainAchievements()
  {
    SteamController steam = new SteamController();
    Assert.Equal(6, Get(AchivementEnum.ACHI_EXPL_4).currentAmount);
    steam.UnlockAchivement(AchivementEnum.ACHI_EXPL_4);
    steam.UnlockAchivement(AchivementEnum.ACHI_INV_VHS);
    // Unlocking a counter achievement adds one, from 6 to 7, and the same value is stored in the
    // ACHI_EXPL_4_STATS stat.
    Assert.Equal(7, Get(AchivementEnum.ACHI_EXPL_4).currentAmount);
    SteamUserStats.RequestCurrentStats();
    Assert.True(SteamUserStats.GetStat("ACHI_EXPL_4_STATS", out int stat));
    Assert.Equal(7, stat);
    Assert.True(Get(AchivementEnum.ACHI_INV_VHS).achive);
  }

  [Fact]
  public void SteamDownChangesNothing()
  {
    // Here the scene has no SteamManager, so the calls below store nothing, even after Steam
    // starts.
    SceneManager.LoadScene("No Steam");
    SteamController steam = new SteamController();
    steam.UnlockAchivement(AchivementEnum.ACHI_EXPL_11);
    steam.UnlockAchivement(AchivementEnum.ACHI_INV_VHS);
    new GameObject("Steam").AddComponent<SteamManager>();
    PlayerLoop.Step(0.1f);
    Assert.False(SteamUserStats.GetStat("ACHI_EXPL_4_STATS", out _));
    Assert.False(SteamUserStats.GetStat("ACHI_EXPL_11_STATS", out _));
    SteamUserStats.GetAchievement("ACHI_INV_VHS", out bool vhs);
    Assert.False(vhs);
  }

  [Fact]
  public void RefusedRestoreReadsTheCountBackFromSteam()
  {
    SteamController steam = new SteamController();
    Get(AchivementEnum.ACHI_EXPL_4).currentAmount = 2;
    // After StoreStats the local count is 6 again, read back from Steam instead of the 2 passed
    // in.
    steam.RestoreStat(AchivementEnum.ACHI_EXPL_4, 2);
    steam.StoreStats();
    Assert.Equal(6, Get(AchivementEnum.ACHI_EXPL_4).currentAmount);
  }

  [Fact]
  public void ResetClearsStatsAndAchievements()
  {
    SteamController steam = new SteamController();
    steam.UnlockAchivement(AchivementEnum.ACHI_INV_VHS);
    SteamUserStats.RequestCurrentStats();
    steam.ResetAchivements();
    Assert.Equal(0, Get(AchivementEnum.ACHI_EXPL_4).currentAmount);
    Assert.False(Get(AchivementEnum.ACHI_INV_VHS).achive);
  }
}

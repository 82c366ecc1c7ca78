namespace CrossingSouls.Core
{
  public interface IAchivement
  {
    void UnlockAchivement(AchivementEnum achivement);

    void RestoreStat(AchivementEnum achivement, int count);

    void StoreStats();

    void ResetAchivements();
  }
}

using System.Collections.Generic;

namespace CrossingSouls.Core
{
  public class Achivement
  {
    /// <summary>
    /// A currentAmount of -1 marks a plain unlock with no counter stat.
    /// </summary>
    public static Dictionary<AchivementEnum, Achivement> achivements = new Dictionary<AchivementEnum, Achivement>
    {
      { AchivementEnum.ACHI_INV_VHS, new Achivement(AchivementEnum.ACHI_INV_VHS, -1, 1) },
      { AchivementEnum.ACHI_EXPL_4, new Achivement(AchivementEnum.ACHI_EXPL_4, 0, 6) },
      { AchivementEnum.ACHI_EXPL_7, new Achivement(AchivementEnum.ACHI_EXPL_7, 0, 6) },
      { AchivementEnum.ACHI_EXPL_11, new Achivement(AchivementEnum.ACHI_EXPL_11, 0, 3) },
    };

    public AchivementEnum achivementID;
    public int currentAmount;
    public int objective;
    public bool achive;

    public Achivement(AchivementEnum achivementID, int currentAmount, int objective)
    {
      this.achivementID = achivementID;
      this.currentAmount = currentAmount;
      this.objective = objective;
    }
  }
}

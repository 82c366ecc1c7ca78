namespace CrossingSouls.Core
{
  public enum AchivementEnum { ACHI_INV_VHS, ACHI_EXPL_4, ACHI_EXPL_7, ACHI_EXPL_11 }
}

/// <summary>
/// Keeps the achievements' progress.
/// </summary>
public class BaseAchievementsManager : BaseQuestManager<BaseAchievementsManager, Achievement> {
}

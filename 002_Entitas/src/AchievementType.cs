/*
 * Kinds of achievement; the name is matched against Achievement.type in the data model.
 */
public enum AchievementType
{
    TOY_COLLECTED
}

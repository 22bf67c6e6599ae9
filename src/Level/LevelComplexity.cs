/*
 * Difficulty modes; Constant holds the level counts for the four graded ones.
 */
namespace Level
{
    public enum LevelComplexity
    {
        easy,
        normal,
        entertainment,
        hard,
        survival
    }
}

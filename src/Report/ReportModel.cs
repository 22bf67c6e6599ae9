/*
 * Counters of one level's answers and the stars they earn, kept by ReportController.
 */
namespace Report
{
    public class ReportModel : Interfaces.IModel
    {
        public int numberOfAnsweredExercises;
        public int numberOfCorrectAnswers;
        public int numberOfWrongAnswers;
        public int numberOfStars;
    }
}

/*
 * Holds one report row: the exercise text, the given answer and a bool result.
 */
namespace Report
{
    public struct ReportRecord
    {
        public string exercises;
        public string answer;
        public bool result;
    }
}

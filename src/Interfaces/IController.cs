/*
 * Contract for game controllers: lifecycle and game event callbacks, plus GetModel, whose result
 * TableView casts to TableModel.
 */
namespace Interfaces
{
    public interface IController
    {
        void OnInitialize();

        void OnTimer();

        void OnRightAnswer();

        void OnWrongAnswer();

        void OnPlay();

        void OnNewExerciseGenerated();

        void OnNewTableGenerated();

        IModel GetModel();
    }
}

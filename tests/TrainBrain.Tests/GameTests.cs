using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using static TrainBrain.Tests.TestGame;

namespace TrainBrain.Tests
{
    public class GameTests
    {
        [Fact]
        public void RightAnswerTurnsGreenAndCounts()
        {
            Launch();
            Player.Click("MainMenu/play");
            WaitForExercise();
            AnswerRight();
            Assert.Equal("=", Text("EqualSign"));
            Assert.Equal(Color.green, Player.Find("Answer").GetComponentInChildren<TextMesh>().color);
            Assert.Equal(1, Game.reportController.GetCountOfRightAnswers());
        }
    }
}

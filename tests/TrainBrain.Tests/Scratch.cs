using System;
using System.IO;
using Example;
using Xunit;
using static TrainBrain.Tests.TestGame;
namespace TrainBrain.Tests {
public class Scratch {
  [Fact] public void Dump() {
    Launch();
    Player.Click("MainMenu/play");
    WaitForExercise();
    File.WriteAllText("/tmp/show1.txt", Player.Show());
    AnswerRight();
    File.WriteAllText("/tmp/show2.txt", Player.Show());
    Player.Wait(20);
    File.WriteAllText("/tmp/show3.txt", Player.Show());
    File.WriteAllLines("/tmp/log.txt", Log);
  }
}}

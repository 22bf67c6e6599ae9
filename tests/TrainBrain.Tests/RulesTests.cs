/*
 * Unit tests pin down the game's rules one piece at a time. They cover table building and cell
 * selection through SelectAlgorithm and TableModel, exercise checking and survival setup in a
 * launched game, star and hint rewards, profile saving and loading, and RandomArray drawing. Tests
 * that use the game's singletons first call Launch from TestGame to start a new game; the others
 * build their objects directly. The local Table helper builds a 4 by 10 table, and each test
 * chooses how many of its cells are free.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using Expression;
using Exercise;
using GameControl;
using Level;
using Profile;
using Report;
using Table;
using Utilities;
using Xunit;
using static ObjectName.Constant;
using static TrainBrain.Tests.TestGame;

namespace TrainBrain.Tests
{
    // The rules that the jobs rest on.
    public class RulesTests
    {
        // Row by row: numbers in the even columns, signs in the odd ones; cells in notFree are taken.
        private static CustomMatrix<ExpressionNode> Table(int freeNumbers, int freeSigns, RangeType numberRange = RangeType.rangeType1to9)
        {
            CustomMatrix<ExpressionNode> table = new CustomMatrix<ExpressionNode>();
            for (int row = 0; row < 4; row++)
            {
                List<ExpressionNode> cells = new List<ExpressionNode>();
                for (int column = 0; column < 10; column++)
                {
                    int cell = row * 10 + column;
                    // Even columns hold operand nodes whose value is their cell number. Odd
                    // columns hold operation nodes: 0 in columns 1, 5 and 9, and 1 in columns 3
                    // and 7.
                    ExpressionNode node = column % 2 == 0 ? new OperandNode(cell) { RangeTpye = numberRange } : (ExpressionNode)new OperationNode(column % 4 == 1 ? 0 : 1);
                    // cell / 2 counts the cells of the same kind before this one, so the first
                    // freeNumbers operands and the first freeSigns operations in row order are
                    // free. For example, Table(3, 2) frees operand cells 0, 2 and 4 and operation
                    // cells 1 and 3, all in row 0.
                    node.IsFree = column % 2 == 0 ? cell / 2 < freeNumbers : cell / 2 < freeSigns;
                    cells.Add(node);
                }
                table.Matrix.Add(cells);
            }
            return table;
        }

        [Fact]
        public void SelectionTakesTheWantedNumbersAndSignsFromFreeCellsAsCopies()
        {
            CustomMatrix<ExpressionNode> table = Table(3, 2);
            // Asks for two operands and one operation from a table with three free operands and
            // two free operations.
            SelectAlgorithm select = new SelectAlgorithm(table, 2, 1, false);
            Assert.True(select.Perform(0));
            Assert.Equal(2, select.SelectedNodes.Count(n => n.ExpressionNode is OperandNode));
            Assert.Equal(1, select.SelectedNodes.Count(n => n.ExpressionNode is OperationNode));
            foreach (SelectNode selected in select.SelectedNodes)
            {
                ExpressionNode cell = table.Matrix[selected.Index.RowIndex][selected.Index.ColumnIndex];
                Assert.True(cell.IsFree);
                // A selected node is a different object from its table cell but carries the same
                // value.
                Assert.NotSame(cell, selected.ExpressionNode);
                Assert.Equal(cell.Value, selected.ExpressionNode.Value);
                // GetIndex flattens the position row by row over 10 columns, so row 2, column 3
                // gives 23.
                Assert.Equal(selected.Index.RowIndex * 10 + selected.Index.ColumnIndex, selected.Index.GetIndex());
            }
        }

        [Fact]
        public void SelectionFailsWhenTheFreeCellsLackAKind()
        {
            // One free operand cannot supply two, and no free operation can supply one, so Perform
            // returns false in both cases.
            Assert.False(new SelectAlgorithm(Table(1, 5), 2, 0, false).Perform(0));
            Assert.False(new SelectAlgorithm(Table(5, 0), 1, 1, false).Perform(0));
        }

        [Fact]
        public void SelectionForOneUnknownPicksOneKindThatTheTableHasEnoughOf()
        {
            // With the last argument true, only one node comes back and its kind is picked, so the
            // check is repeated 20 times to cover different picks.
            for (int i = 0; i < 20; i++)
            {
                SelectAlgorithm any = new SelectAlgorithm(Table(5, 5), 1, 1, true);
                Assert.True(any.Perform(0));
                Assert.Single(any.SelectedNodes);
            }
            // With no free operands, the single pick has to be an operation.
            SelectAlgorithm signsOnly = new SelectAlgorithm(Table(0, 5), 1, 1, true);
            Assert.True(signsOnly.Perform(0));
            Assert.IsType<OperationNode>(signsOnly.SelectedNodes.Single().ExpressionNode);
        }

        [Fact]
        public void SelectionTakesAtMostOneTwoDigitNumberWhereOneDigitOnesSuffice()
        {
            for (int i = 0; i < 20; i++)
            {
                // Every operand is free and two-digit except cells [0][0] and [0][2], so taking
                // three operands with 2 passed to Perform must use both one-digit cells plus
                // exactly one two-digit cell.
                CustomMatrix<ExpressionNode> table = Table(20, 0, RangeType.rangeType10to99);
                table.Matrix[0][0].RangeTpye = RangeType.rangeType1to9;
                table.Matrix[0][2].RangeTpye = RangeType.rangeType1to9;
                SelectAlgorithm select = new SelectAlgorithm(table, 3, 0, false);
                Assert.True(select.Perform(2));
                Assert.Equal(1, select.SelectedNodes.Count(n => n.ExpressionNode.RangeTpye != RangeType.rangeType1to9));
            }
        }

        [Fact]
        public void TableModelTakesTheLevelsSelectionAndItsShareOfNumbers()
        {
            TableModel model = new TableModel();
            // The level selects 3 operands and 2 operations, which matches the expected operand
            // share of 60: 3 of 5.
            LevelModel level = new LevelModel(2, 3, 2, new Table.Range(1, 9), new Table.Range(0, 1), 1, true, 1);
            model.Configure(level, LevelComplexity.hard);
            Assert.Equal(4, model.TableNodes.Matrix.Count);
            Assert.Equal(3, model.OperandSelectCount);
            Assert.Equal(2, model.OperationSelectCount);
            Assert.True(model.SelectOperandOrOperation);
            Assert.Same(level.operationRange, model.OperationRange);
            Assert.Equal(1, model.OperandRangeType);
            Assert.Equal(LevelComplexity.hard, model.LevelComplexity);
            Assert.Equal(60, model.OperandPercent);
            // With nothing to select at all, the operand share comes out as 100.
            model.Configure(new LevelModel(1, 0, 0, level.operandRange, level.operationRange), LevelComplexity.easy);
            Assert.Equal(100, model.OperandPercent);
        }

        [Fact]
        public void EveryLevelsGeneratedExerciseChecksOutRight()
        {
            Launch();
            foreach (LevelComplexity complexity in new[] { LevelComplexity.easy, LevelComplexity.normal, LevelComplexity.hard })
            {
                // Hard has its own level count; easy and normal both use numberOfEasyLevels.
                for (int level = 0; level < (complexity == LevelComplexity.hard ? numberOfHardLevels : numberOfEasyLevels); level++)
                {
                    int right = Game.reportController.GetCountOfRightAnswers();
                    Game.levelManager.SetLevel(complexity, level);
                    Game.tableController.OnStartLevel();
                    // Applying the generated answer must add exactly one right answer. The failure
                    // message names the level, exercise and answer.
                    Game.exerciseController.OnAnswerApplied(true);
                    Assert.True(right + 1 == Game.reportController.GetCountOfRightAnswers(), complexity + " level " + (level + 1) + ": " + Game.exerciseController.ExerciseString + "= " + Game.exerciseController.AnswerString);
                }
            }
            // After every level has run, the configured plus-minus operation range is still 0 and
            // 1, so starting levels leaves that configuration unchanged.
            Assert.Equal(new[] { 0, 1 }, Game.levelManager.levelConnfiguration.operationRangePlusMinus.GetValueList());
        }

        [Fact]
        public void AChangedAnswerChecksOutWrong()
        {
            Launch();
            Game.levelManager.SetLevel(LevelComplexity.easy, 1);
            Game.tableController.OnStartLevel();
            int unknown = CurrentExercise.PrompterPairs[0].DestinationIndex;
            ExerciseNode node = CurrentExercise.ExerciseNodes[unknown];
            // v % 9 + 1 never equals a non-negative v (9 becomes 1, 4 becomes 5), so the changed
            // unknown is sure to be wrong.
            node.Value = (int.Parse(node.Value) % 9 + 1).ToString();
            CurrentExercise.ExerciseNodes[unknown] = node;
            Game.exerciseController.OnAnswerApplied(false);
            Assert.Equal(1, Game.reportController.GetCountOfWrongAnswers());
            Assert.False(Game.reportController.recordList.Single().result);
        }

        [Fact]
        public void SurvivalConfigurationSetsTheUnknownsAndRangesAndLeavesTheLevelsAlone()
        {
            Launch();
            LevelModel firstLevel = Game.levelManager.levelConnfiguration.easyLevels[0];
            TableModel table = (TableModel)Game.tableController.GetModel();
            // The arguments are the operand range bits, the operation range bits and the number of
            // unknowns. One unknown lets the table pick either kind, and bit 1 alone gives operand
            // range type 0.
            Game.levelManager.SetSurvivalConfiguration(1, 1, 1);
            Assert.True(table.SelectOperandOrOperation);
            Assert.Equal(1, CurrentExercise.NumberOfUnknowns);
            Assert.Equal(0, table.OperandRangeType);
            // Bits 2 and 8 select operations 1 and 3, and two unknowns become one operand and one
            // operation.
            Game.levelManager.SetSurvivalConfiguration(2, 2 | 8, 2);
            Assert.False(table.SelectOperandOrOperation);
            Assert.Equal(1, table.OperandSelectCount);
            Assert.Equal(1, table.OperationSelectCount);
            Assert.Equal(new[] { 1, 3 }, table.OperationRange.GetValueList());
            Assert.Equal(1, table.OperandRangeType);
            // Bits 4 and 1 give operand range type 2, which follows the highest bit set. Three
            // unknowns are split between the two kinds.
            Game.levelManager.SetSurvivalConfiguration(4 | 1, 15, 3);
            Assert.Equal(3, table.OperandSelectCount + table.OperationSelectCount);
            Assert.Equal(2, table.OperandRangeType);
            Assert.Equal(LevelComplexity.survival, Game.levelManager.GetCurrentLevelComplexity());
            // Survival settings change only the table model; the first easy level keeps its object
            // and its counts.
            Assert.Same(firstLevel, Game.levelManager.levelConnfiguration.easyLevels[0]);
            Assert.Equal(1, firstLevel.operationSelectCount);
            Assert.Equal(0, firstLevel.operandSelectCount);
        }

        [Fact]
        public void ReportStarsAreTheShareOfRightAnswersOverTwentyPercent()
        {
            ReportController report = new ReportController();
            report.Summarize();
            Assert.Equal(0, report.GetNumberOfStars());
            for (int i = 0; i < 3; i++)
            {
                report.OnRightAnswer();
            }
            report.OnWrongAnswer();
            report.OnWrongAnswer();
            report.Summarize();
            // 3 right answers of 5 is 60 percent, which at 20 percent per star gives 3 stars.
            Assert.Equal(3, report.GetNumberOfStars());
            Assert.Equal(5, report.GetCountOfTotalExercises());
            // OnPlay starts a new count, so one right answer alone is 100 percent and 5 stars,
            // with a single record kept.
            report.OnPlay();
            report.OnRightAnswer();
            report.Summarize();
            Assert.Equal(5, report.GetNumberOfStars());
            Assert.Single(report.recordList);
        }

        [Fact]
        public void HintsAreEarnedByFiveStarsInALevelAndEveryTwentyFiveRightAnswersInSurvival()
        {
            Launch();
            Player.Click("MainMenu/survival");
            Player.Click("SurvivalMenu/buttonPlay");
            // Twenty-five right answers in survival earn one hint on top of the three a new
            // profile holds, and the new total is already saved.
            for (int i = 0; i < 25; i++)
            {
                Game.OnRightAnswer();
            }
            Assert.Equal(4, Game.prompterManager.GetNumberOfHints());
            Assert.Equal(4, SavedProfile().numberOfHintsAvailable);
            // Game over in survival adds no further hint.
            Game.OnGameOver();
            Assert.Equal(4, Game.prompterManager.GetNumberOfHints());
            Game.SetLevel(LevelComplexity.easy, 0);
            Game.OnPlay();
            // One right answer out of one gives 5 stars in easy level 0, and that earns the fifth
            // hint.
            Game.OnRightAnswer();
            Game.OnGameOver();
            Assert.Equal(5, SavedProfile().numberOfHintsAvailable);
            Assert.Equal(5, SavedProfile().numberOfStarsInEasyLevels[0]);
        }

        [Fact]
        public void ProfileIsSavedAndLoadedBackOrDefaultsWhenMissingOrBroken()
        {
            string folder = Path.Combine(Path.GetTempPath(), "TrainBrainTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // ProfileManager takes its folder from this variable, so the test works in a new empty
            // folder.
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
            ProfileManager saved = new ProfileManager();
            saved.SaveCurrentLevel((int)LevelComplexity.entertainment, 7);
            saved.SaveSurvivalConfiguration(3, 7, 2);
            // OnGameOver records 4 stars for the current level (entertainment level 7) and 6
            // hints.
            saved.OnGameOver(4, 6);
            ProfileManager loaded = new ProfileManager();
            loaded.Load();
            Assert.Equal((int)LevelComplexity.entertainment, loaded.GetCurrentLevelComplexity());
            Assert.Equal(7, loaded.GetCurrentLevelNumber());
            Assert.Equal(6, loaded.GetNumberOfHints());
            Assert.Equal(4, loaded.GetNumberOfStarsForCurrentLevel());
            Assert.Equal(4, loaded.playerProfile.numberOfStarsInEntertainmentLevels[7]);
            Assert.Equal(new[] { 3, 7, 2 }, new[] { loaded.GetOperandRangeInSurvival(), loaded.GetOperationRangeInSurvival(), loaded.GetNumberOfUnknownsInSurvival() });
            // A cut-off XML document in Profile.xml cannot be parsed, so Load falls back to
            // defaults: 3 hints, level 0 and one unknown in survival.
            File.WriteAllText(Path.Combine(folder, "Profile.xml"), "<profile");
            ProfileManager broken = new ProfileManager();
            broken.Load();
            Assert.Equal(3, broken.GetNumberOfHints());
            Assert.Equal(0, broken.GetCurrentLevelNumber());
            Assert.Equal(1, broken.GetNumberOfUnknownsInSurvival());
        }

        [Fact]
        public void RandomArrayDrawsDistinctNumbersOfItsRangeOrNoneWhenTooMany()
        {
            // Range(5, 14) includes both ends, so ten draws must be 5 through 14, each once.
            // Range(0, 3) holds four values, fewer than the five asked for, so nothing is drawn.
            List<int> drawn = new RandomArray(new Table.Range(5, 14), 10).Generate();
            Assert.Equal(Enumerable.Range(5, 10), drawn.OrderBy(n => n));
            Assert.Empty(new RandomArray(new Table.Range(0, 3), 5).Generate());
        }
    }
}

/*
 * Keeps a grid of operand and operation nodes for the exercise table, fills it randomly, mirrors
 * it into a static TableModel and picks nodes from it for each exercise. GenerateNewTable drives
 * the cycle. A first call builds the grid with GenerateRandomTable, and later calls reload free
 * flags from the model and may re-roll used cells. UpdateModel then copies the grid into the
 * model, recounts free nodes and reports game over, and only if play can go on does Select pass
 * the grid to SelectAlgorithm. SelectForDivide is a separate picker that favours operand pairs
 * that divide evenly, and results reach the game view through the OnTableReady, OnSelected and
 * OnGameOver messages.
 */
using UnityEngine;
using System.Collections.Generic;
using ObjectName;
using Items;
using static ObjectName.Constant;
using Exercise;
using Interfaces;
using Expression;
using Utilities;
using Level;
using System;
using GameControl;

namespace Table
{
    public class TableController : IController
    {
        /// <summary>
        /// Working grid indexed Matrix[row][column]. Every flat cell number used below is split
        /// into row = index / numberOfColumnsTable and column = index % numberOfColumnsTable, so
        /// with 8 columns, 19 gives row 2, column 3.
        /// </summary>
        private CustomMatrix<ExpressionNode> _tableNodes;
        private SelectAlgorithm _select;
        private List<SelectNode> _selectedNodes;
        private bool _isTableGenerated;
        /// <summary>
        /// Static, so every TableController shares one model, and its table and settings outlive
        /// any single controller.
        /// </summary>
        private static TableModel _model = new TableModel();
        private int _generatedExerciseCount;
        /// <summary>
        /// Random cell order for SelectForDivide. FillRemainSelectNodes and SelectSecondOperand
        /// also read it, so SelectForDivide must create it before calling them.
        /// </summary>
        private RandomArray divideOperationIndex;
        /// <summary>
        /// Counts only the nodes AddSelectedNode actually adds during divide selection; repeated
        /// cells are not counted.
        /// </summary>
        private int _selectedNodeCount;
        /// <summary>
        /// Random cell order shared by FillOperands and FillOperations; GenerateRandomTable creates
        /// it before either runs.
        /// </summary>
        private RandomArray _randomIndexArray;
        private int _tableNodesCount;
        /// <summary>
        /// Free-node tallies rebuilt by UpdateModel; Select reads them to decide between game over
        /// and node conversion.
        /// </summary>
        private FreeNodesState _freeNodesState;


        public TableController()
        {

        }
        /// <summary>
        /// Sets up empty containers and flags, then builds the first table through
        /// GenerateNewTable.
        /// </summary>
        public void OnInitialize()
        {
            _tableNodes = new CustomMatrix<ExpressionNode>();
            _selectedNodes = new List<SelectNode>();
            _isTableGenerated = false;
            _generatedExerciseCount = 0;
            GenerateNewTable();
            _freeNodesState.Init();
        }

        public void OnTimer()
        {

        }

        /// <summary>
        /// A right answer and a wrong answer lead to the same table refresh.
        /// </summary>
        public void OnRightAnswer()
        {
            GenerateNewTable();
        }

        public void OnWrongAnswer()
        {
            GenerateNewTable();
        }

        public void OnPlay()
        {
            _model.RegeneratedIndexList.Clear();
            Globals.GetInstance().TableAnimated = false;
        }

        /// <summary>
        /// Resetting _isTableGenerated makes GenerateNewTable build a fresh random table instead of
        /// reloading the model.
        /// </summary>
        public void OnStartLevel()
        {
            _isTableGenerated = false;
            _generatedExerciseCount = 0;
            GenerateNewTable();
        }

        public void OnNewExerciseGenerated()
        {

        }

        public void HandleAnswer(string nameOfClickedAnswerObject)
        {

        }

        public void OnNewTableGenerated()
        {

        }

        /// <summary>
        /// The first call after init or level start builds a new random table. Later calls reload
        /// which cells are still free from the model and, in survival, re-roll used cells.
        /// Selection only runs when UpdateModel reports that the game is not over.
        /// </summary>
        public void GenerateNewTable()
        {
            if (!_isTableGenerated)
            {
                GenerateRandomTable();
            }
            else
            {
                LoadModelTable();
                ReGenerateTable();
            }
            if (UpdateModel())
            {
                Select();
            }
        }
        /// <summary>
        /// Refreshes the model and selects without regenerating; unlike GenerateNewTable, it
        /// selects even after UpdateModel has sent OnGameOver.
        /// </summary>
        public void SelectTableNodes()
        {
            UpdateModel();
            Select();
        }
        /// <summary>
        /// Always true, so RemoveAll with it empties the list.
        /// </summary>
        static bool PredicateAll(List<ExpressionNode> row)
        {
            return true;
        }
        /// <summary>
        /// Rebuilds the grid from scratch. Every cell starts as an operand using the model's range
        /// and complexity, and then, in random cell order, some operands are re-rolled into wider
        /// ranges and some cells are replaced by operations.
        /// </summary>
        public void GenerateRandomTable()
        {
            int percent = _model.OperandPercent;
            int rangeType = _model.OperandRangeType;
            _tableNodes.Matrix.RemoveAll(PredicateAll);
            //Table Generate----------------------------------------------------
            for (int i = 0; i < numberOfRowsTable; i++)
            {
                List<ExpressionNode> list = new List<ExpressionNode>();
                for (int j = 0; j < numberOfColumnsTable; j++)
                {
                    OperandNode operandNode = new OperandNode();
                    operandNode.Range = _model.OperandRange;
                    operandNode.LevelComplexity = _model.LevelComplexity;
                    operandNode.Generate();
                    list.Add(operandNode);
                }
                _tableNodes.Matrix.Add(list);
            }
            //Generating random numbers in range (0..39)-----------------------
            int indexArrayCount = 40;
            // The random array must exist before FillOperands and FillOperations, because both
            // index into it.
            _randomIndexArray = new RandomArray(new Table.Range(0, indexArrayCount - 1), indexArrayCount);
            _randomIndexArray.Generate();
            // With the basic range type, all operands keep the model's base range.
            if (rangeType != operandRageBasicType)
            {
                FillOperands();
            }
            if (percent != 100)
            {
                FillOperations();
            }
            // From now on, GenerateNewTable takes the reload path.
            _isTableGenerated = true;
            _tableNodesCount = 40;
        }
        public void FillOperands()
        {
            int percent = _model.OperandPercent;
            int rangeType = _model.OperandRangeType;

            int tableCellsCount = 40;
            // Operands own the first operandCount positions of the random order; for example,
            // percent 50 gives 40 * 50 / 100 = 20.
            int operandCount = tableCellsCount * percent / 100;

            //Change Operands values accordinflly to RangeType and percentage-------
            int rowIndex, columnIndex;
            if (rangeType == operandRageSecondType)
            {
                // Second type: in that example, positions 10 to 19 (the later half of the
                // operands) switch to rangeType1020 and are re-rolled.
                for (int k = operandCount / 2; k < operandCount; k++)
                {
                    rowIndex = _randomIndexArray.randomArray[k] / numberOfColumnsTable;
                    columnIndex = _randomIndexArray.randomArray[k] % numberOfColumnsTable;
                    _tableNodes.Matrix[rowIndex][columnIndex].RangeTpye = RangeType.rangeType1020;
                    _tableNodes.Matrix[rowIndex][columnIndex].Generate();
                }
            }
            if (rangeType == operandRageThirdType)
            {
                // Third type splits the operands by position into thirds. With 20 operands, 20 / 3
                // = 6 and 2 * 20 / 3 = 13, so positions 6 to 12 get rangeType1020, positions 13 to
                // 19 get rangeType10to99, and positions 0 to 5 keep the base range.
                for (int k = operandCount / 3; k < 2 * operandCount / 3; k++)
                {
                    rowIndex = _randomIndexArray.randomArray[k] / numberOfColumnsTable;
                    columnIndex = _randomIndexArray.randomArray[k] % numberOfColumnsTable;
                    _tableNodes.Matrix[rowIndex][columnIndex].RangeTpye = RangeType.rangeType1020;
                    _tableNodes.Matrix[rowIndex][columnIndex].Generate();
                }
                for (int k = 2 * operandCount / 3; k < operandCount; k++)
                {
                    rowIndex = _randomIndexArray.randomArray[k] / numberOfColumnsTable;
                    columnIndex = _randomIndexArray.randomArray[k] % numberOfColumnsTable;
                    _tableNodes.Matrix[rowIndex][columnIndex].RangeTpye = RangeType.rangeType10to99;
                    _tableNodes.Matrix[rowIndex][columnIndex].Generate();
                }
            }
        }

        public void FillOperations()
        {
            int percent = _model.OperandPercent;
            int tableCellsCount = 40;
            int operandCount = tableCellsCount * percent / 100;
            //Generating Operations in the Remain Cells-----------------------------
            {
                int rowIndex, columnIndex;
                // Positions from operandCount up to 39 become operation nodes, after the positions
                // FillOperands uses; with percent 50, positions 20 to 39 get operations.
                for (int k = operandCount; k < tableCellsCount; k++)
                {
                    rowIndex = _randomIndexArray.randomArray[k] / numberOfColumnsTable;
                    columnIndex = _randomIndexArray.randomArray[k] % numberOfColumnsTable;
                    OperationNode operationNode = new OperationNode();
                    operationNode.Range = _model.OperationRange;
                    operationNode.Generate();
                    _tableNodes.Matrix[rowIndex][columnIndex] = operationNode;
                }
            }
        }

        /// <summary>
        /// Only in survival mode: clears the model's RegeneratedIndexList, then re-rolls every cell
        /// that is not free and records its index there.
        /// </summary>
        public void ReGenerateTable()
        {
            LevelComplexity levelComplexity = GameController.GetInstance().levelManager.GetCurrentLevelComplexity();
            if (levelComplexity == LevelComplexity.survival)
            {
                _model.RegeneratedIndexList.Clear();
                for (int row = 0; row < numberOfRowsTable; row++)
                {
                    for (int column = 0; column < numberOfColumnsTable; column++)
                    {
                        if (!_tableNodes.Matrix[row][column].IsFree)
                        {
                            _tableNodes.Matrix[row][column].Generate();
                            Index index = new Index(row, column);
                            _model.RegeneratedIndexList.Add(index);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Re-rolls at most generateCount non-free cells, scanning row by row, and raises
        /// _tableNodesCount by one per cell. The inner break and the outer loop condition together
        /// stop the scan once the count is reached.
        /// </summary>
        public void TableUpdate(int generateCount)
        {
            int regeneratedCount = 0;
            _model.RegeneratedIndexList.Clear();
            for (int row = 0; row < numberOfRowsTable && regeneratedCount < generateCount; row++)
            {
                for (int column = 0; column < numberOfColumnsTable; column++)
                {
                    if (!_tableNodes.Matrix[row][column].IsFree)
                    {
                        _tableNodes.Matrix[row][column].Generate();
                        _tableNodesCount++;
                        Index index = new Index(row, column);
                        _model.RegeneratedIndexList.Add(index);
                        if (++regeneratedCount >= generateCount)
                        {
                            break;
                        }
                    }
                }
            }
        }


        //Generate exercise form random table
        //Selecting random expression inside the talbe and save into list for an example generation
        public void Select()
        {
            GameObject gameView = GameObject.Find(ObjectName.ObjectName.gameView);
            int operandSelectCount = _model.OperandSelectCount;
            int operationSelectCount = _model.OperationSelectCount;
            int selectedTableRangeType = _model.OperandRangeType;
            bool selectOperationMode = _model.SelectOperandOrOperation;
            LevelComplexity levelComplexity = _model.LevelComplexity;
            // In entertainment mode, a shortage of one node type is covered by converting free
            // nodes of the other type, and only the first matching shortage below is handled.
            // Example: needing 2 operands and 1 operation with 5 free nodes, none of them
            // operations, converts one random free operand into a plus operation.
            if (levelComplexity == LevelComplexity.entertainment)
            {
                bool isGameOver = false;
                int totalExpressionSelectNodeCount = operandSelectCount + operationSelectCount;
                // A shortage of free cells in total cannot be fixed by conversion.
                if (totalExpressionSelectNodeCount > _freeNodesState.FreeNodesCount)
                {
                    isGameOver = true;
                }
                else if (operationSelectCount > _freeNodesState.FreeOperationCount)
                {
                    if (!FreeNodesModification(ExerciseNodeType.operand, ExerciseNodeType.operation,
                        operationSelectCount - _freeNodesState.FreeOperationCount))
                    {
                        isGameOver = true;
                    }
                }
                else if (operandSelectCount > _freeNodesState.FreeOperandCount)
                {
                    if (!FreeNodesModification(ExerciseNodeType.operation, ExerciseNodeType.operand,
                        operandSelectCount - _freeNodesState.FreeOperandCount))
                    {
                        isGameOver = true;
                    }
                }
                // Game over ends selection before any node is picked or the exercise count
                // changes.
                if (isGameOver)
                {
                    gameView.SendMessage("OnGameOver");
                    return;
                }
            }
            else
            {
                // Outside entertainment mode, free cells that are at least two identical nodes are
                // re-rolled so the selection has varied choices.
                if (IsFreeNodesTheSame())
                {
                    RegenerateFreeNodes();
                }
            }

            // SelectAlgorithm picks from the whole grid; its result replaces _selectedNodes, and
            // the view is told through OnSelected.
            _select = new SelectAlgorithm(_tableNodes, operandSelectCount, operationSelectCount, selectOperationMode);
            _select.Perform(selectedTableRangeType);
            _selectedNodes = _select.SelectedNodes;
            _generatedExerciseCount++;
            gameView.SendMessage("OnSelected");
        }
        /// <summary>
        /// Walks free cells in a fresh random order, preferring pairs of operands where one divides
        /// the other exactly, then tops up operands and operations from the rest of the table.
        /// </summary>
        public void SelectForDivide()
        {
            _selectedNodes.Clear();
            _selectedNodeCount = 0;
            divideOperationIndex = new RandomArray(new Table.Range(0, 39), 40);
            divideOperationIndex.Generate();

            int operandSelectCount = _model.OperandSelectCount;
            int operationSelectCount = _model.OperationSelectCount;
            {
                int totalTableNodesCount = 40;
                int rowIndex, columnIndex;
                for (int k = 0; k < totalTableNodesCount; k++)
                {
                    rowIndex = divideOperationIndex.randomArray[k] / numberOfColumnsTable;
                    columnIndex = divideOperationIndex.randomArray[k] % numberOfColumnsTable;
                    if (_tableNodes.Matrix[rowIndex][columnIndex].IsFree)
                    {
                        if (_tableNodes.Matrix[rowIndex][columnIndex].Type == ExerciseNodeType.operand)
                        {
                            // If one more operand reaches the quota, this operand is taken alone
                            // and the walk stops; otherwise the code tries to pair it with a later
                            // operand.
                            if (_selectedNodeCount + 1 >= operandSelectCount)
                            {
                                AddSelectedNode(rowIndex, columnIndex);
                                break;
                            }
                            else
                            {
                                SelectSecondOperand(k);
                            }
                        }
                    }
                    if (_selectedNodeCount >= operandSelectCount)
                    {
                        break;
                    }
                }
            }
            // Operands still missing are taken in row-major order.
            if (_selectedNodeCount < operandSelectCount)
            {
                FillRemainSelectNodes(operandSelectCount, ExerciseNodeType.operand);
            }
            // Operations fill up to the combined quota; if there are too few free operations, the
            // rest is made up with operands.
            if (operationSelectCount != 0 &&
                !FillRemainSelectNodes(operationSelectCount + operandSelectCount, ExerciseNodeType.operation))
            {
                FillRemainSelectNodes(operationSelectCount + operandSelectCount, ExerciseNodeType.operand);
            }
            _generatedExerciseCount++;
            GameObject gameView = GameObject.Find(ObjectName.ObjectName.gameView);
            gameView.SendMessage("OnSelected");
        }
        /// <summary>
        /// Adds free nodes of the given type until _selectedNodeCount reaches requiredSelectCount,
        /// returning true then and false if the table runs out. Operands are scanned row by row.
        /// The random-order loop that follows adds free operations, and an operand request the row
        /// scan did not satisfy also falls through into it.
        /// </summary>
        bool FillRemainSelectNodes(int requiredSelectCount, ExerciseNodeType type)
        {
            int totalTableNodesCount = 40;
            int rowIndex, columnIndex;
            if (ExerciseNodeType.operand == type)
            {
                for (int row = 0; row < numberOfRowsTable; row++)
                {
                    for (int column = 0; column < numberOfColumnsTable; column++)
                    {
                        if (_tableNodes.Matrix[row][column].IsFree)
                        {
                            if (_tableNodes.Matrix[row][column].Type == ExerciseNodeType.operand)
                            {
                                AddSelectedNode(row, column);
                                if (_selectedNodeCount >= requiredSelectCount)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            for (int k = 0; k < totalTableNodesCount; k++)
            {
                rowIndex = divideOperationIndex.randomArray[k] / numberOfColumnsTable;
                columnIndex = divideOperationIndex.randomArray[k] % numberOfColumnsTable;
                if (_tableNodes.Matrix[rowIndex][columnIndex].IsFree)
                {
                    if (_tableNodes.Matrix[rowIndex][columnIndex].Type == ExerciseNodeType.operation)
                    {
                        AddSelectedNode(rowIndex, columnIndex);
                        if (_selectedNodeCount >= requiredSelectCount)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Skips a cell already in _selectedNodes, compared by Index.GetIndex, so repeat calls for
        /// one cell do not raise _selectedNodeCount. Otherwise it stores a new operand or operation
        /// node built from the table node, together with its index.
        /// </summary>
        void AddSelectedNode(int rowIndex, int columnIndex)
        {
            ExpressionNode expressionNode;
            Index index = new Index(rowIndex, columnIndex);
            if (_selectedNodes.Exists(node => node.Index.GetIndex() == index.GetIndex()))
            {
                return;
            }
            expressionNode = _tableNodes.Matrix[rowIndex][columnIndex].Type == ExerciseNodeType.operand ?
                (ExpressionNode)new OperandNode(_tableNodes.Matrix[rowIndex][columnIndex]) : new OperationNode(_tableNodes.Matrix[rowIndex][columnIndex]);
            _selectedNodes.Add(new SelectNode(expressionNode, index));
            _selectedNodeCount++;
        }
        /// <summary>
        /// Searches later positions in the random order for the first free operand whose value
        /// divides the operand at pairIndex exactly, either way round, and selects both. For
        /// example, 12 and 4 give 3, a whole number, so they pair, while 12 and 5 give 2.4 and the
        /// search goes on. Returns false and selects nothing when there is no partner.
        /// </summary>
        bool SelectSecondOperand(int pairIndex)
        {
            int totalTableNodesCount = 40;
            int rowIndex_1, columnIndex_1;
            int rowIndex_2 = 0, columnIndex_2 = 0;
            bool success = false;
            rowIndex_1 = divideOperationIndex.randomArray[pairIndex] / numberOfColumnsTable;
            columnIndex_1 = divideOperationIndex.randomArray[pairIndex] % numberOfColumnsTable;
            float operandValue_1 = _tableNodes.Matrix[rowIndex_1][columnIndex_1].Value;
            for (int k = pairIndex + 1; k < totalTableNodesCount; k++)
            {
                rowIndex_2 = divideOperationIndex.randomArray[k] / numberOfColumnsTable;
                columnIndex_2 = divideOperationIndex.randomArray[k] % numberOfColumnsTable;
                if (_tableNodes.Matrix[rowIndex_2][columnIndex_2].IsFree)
                {
                    if (_tableNodes.Matrix[rowIndex_2][columnIndex_2].Type == ExerciseNodeType.operand)
                    {
                        float operandValue_2 = _tableNodes.Matrix[rowIndex_2][columnIndex_2].Value;
                        float res;
                        if (operandValue_1 > operandValue_2)
                        {
                            res = operandValue_1 / operandValue_2;
                        }
                        else
                        {
                            res = operandValue_2 / operandValue_1;
                        }
                        // A whole quotient is detected by comparing the float with its truncation
                        // to int.
                        if (res == (int)res)
                        {
                            success = true;
                            break;
                        }
                    }
                }
            }
            if (success)
            {
                AddSelectedNode(rowIndex_1, columnIndex_1);
                AddSelectedNode(rowIndex_2, columnIndex_2);

            }
            return success;
        }
        public IModel GetModel()
        {
            return _model;
        }

        /// <summary>
        /// Turns an operation cell at a flat index into a plus operation and refreshes the model;
        /// operand cells are left as they are.
        /// </summary>
        public void ChangeTableNode(int index)
        {
            int rowIndex = index / numberOfColumnsTable;
            int columnIndex = index % numberOfColumnsTable;
            {
                if (_tableNodes.Matrix[rowIndex][columnIndex].Type == ExerciseNodeType.operation)
                {
                    _tableNodes.Matrix[rowIndex][columnIndex].Value = operationPlusValue;
                    ((OperationNode)_tableNodes.Matrix[rowIndex][columnIndex]).SetOperation(operationPlusValue);
                    UpdateModel();
                }
            }
        }
        /// <summary>
        /// Rebuilds each model row from the grid as ExerciseNode entries, recounts free nodes by
        /// type, then sends OnTableReady. When no node is free, it sends OnGameOver and returns
        /// false, which stops GenerateNewTable from selecting.
        /// </summary>
        public bool UpdateModel()
        {
            // Counts restart from zero so that repeated calls do not add up.
            _freeNodesState.Init();
            for (int row = 0; row < numberOfRowsTable; row++)
            {
                // The model row is emptied and refilled, so the model's Matrix must already hold
                // numberOfRowsTable rows.
                _model.TableNodes.Matrix[row].RemoveAll(PredicateAll);
                for (int column = 0; column < numberOfColumnsTable; column++)
                {
                    _model.TableNodes.Matrix[row].Add(new ExerciseNode(_tableNodes.Matrix[row][column].GetString(), _tableNodes.Matrix[row][column].Type, true, _tableNodes.Matrix[row][column].IsFree, true, false));
                    if (_tableNodes.Matrix[row][column].IsFree)
                    {
                        _freeNodesState.FreeNodesCount++;
                        if (_tableNodes.Matrix[row][column].Type == ExerciseNodeType.operand)
                        {
                            _freeNodesState.FreeOperandCount++;
                        }
                        else
                        {
                            _freeNodesState.FreeOperationCount++;
                        }
                    }
                }
            }
            GameObject gameView = GameObject.Find(ObjectName.ObjectName.gameView);
            gameView.SendMessage("OnTableReady");
            if (IsGameOverContition())
            {
                gameView.SendMessage("OnGameOver");
                return false;
            }
            else
            {
                return true;
            }
        }
        private bool IsGameOverContition()
        {
            if (_freeNodesState.FreeNodesCount == 0)
            {
                return true;
            }
            return false;
        }
        static bool PredicateAll(ExerciseNode item)
        {
            return true;
        }
        /// <summary>
        /// Copies each model cell's IsPresent flag into the grid's IsFree, so cells used on the
        /// model side stop being free; _tableNodesCount becomes the number of free cells.
        /// </summary>
        public void LoadModelTable()
        {
            _tableNodesCount = 0;
            for (int row = 0; row < numberOfRowsTable; row++)
            {
                for (int column = 0; column < numberOfColumnsTable; column++)
                {
                    _tableNodes.Matrix[row][column].IsFree = _model.TableNodes.Matrix[row][column].IsPresent;
                    if (_tableNodes.Matrix[row][column].IsFree)
                    {
                        ++_tableNodesCount;
                    }
                }
            }
        }
        /// <summary>
        /// Converts count randomly chosen free cells of freeNodeType into changeNodeType and
        /// refreshes the model. Returns false without changing anything when there is no free cell
        /// of that type or fewer than count of them.
        /// </summary>
        private bool FreeNodesModification(ExerciseNodeType freeNodeType, ExerciseNodeType changeNodeType, int count)
        {
            List<Index> indexList = new List<Index>();
            for (int row = 0; row < numberOfRowsTable; row++)
            {
                for (int column = 0; column < numberOfColumnsTable; column++)
                {
                    Index index = new Index(row, column);
                    if (_tableNodes.Matrix[row][column].IsFree &&
                        _tableNodes.Matrix[row][column].Type == freeNodeType)
                    {
                        indexList.Add(index);
                    }
                }
            }
            int actualCellCount = indexList.Count;
            if (actualCellCount != 0 && count <= actualCellCount)
            {
                // Random positions in indexList decide which candidate cells are converted.
                RandomArray randomArray = new RandomArray(new Table.Range(0, actualCellCount - 1), actualCellCount);
                randomArray.Generate();
                for (int i = 0; i < count; i++)
                {
                    ChangeTableNodeWith(indexList[randomArray.randomArray[i]], changeNodeType);
                }
                UpdateModel();
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Re-rolls the value of every free cell, then refreshes the model.
        /// </summary>
        private void RegenerateFreeNodes()
        {
            for (int row = 0; row < numberOfRowsTable; row++)
            {
                for (int column = 0; column < numberOfColumnsTable; column++)
                {
                    if (_tableNodes.Matrix[row][column].IsFree)
                    {
                        _tableNodes.Matrix[row][column].Generate();
                    }
                }
            }
            UpdateModel();
        }
        /// <summary>
        /// True only when there are at least two free cells and all of them share the same integer
        /// value and the same type; zero or one free cell gives false.
        /// </summary>
        private bool IsFreeNodesTheSame()
        {
            List<int> values = new List<int>();
            List<ExerciseNodeType> types = new List<ExerciseNodeType>();
            for (int row = 0; row < numberOfRowsTable; row++)
            {
                for (int column = 0; column < numberOfColumnsTable; column++)
                {
                    if (_tableNodes.Matrix[row][column].IsFree)
                    {
                        // Values are compared after truncation to int.
                        values.Add((int)_tableNodes.Matrix[row][column].Value);
                        types.Add(_tableNodes.Matrix[row][column].Type);
                    }
                }
            }
            if (values.Count != 0 && values.Count != 1)
            {
                int firstValue = values[0];
                for (int i = 1; i < values.Count; i++)
                {
                    if (firstValue != values[i])
                    {
                        return false;
                    }
                }
                ExerciseNodeType firstType = types[0];
                for (int i = 1; i < types.Count; i++)
                {
                    if (firstType != types[i])
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Replaces the cell with a new node: either an operation set to plus or a freshly
        /// generated operand.
        /// </summary>
        public void ChangeTableNodeWith(Index index, ExerciseNodeType nodeType)
        {
            if (nodeType == ExerciseNodeType.operation)
            {
                _tableNodes.Matrix[index.RowIndex][index.ColumnIndex] = new OperationNode();
                _tableNodes.Matrix[index.RowIndex][index.ColumnIndex].Value = operationPlusValue;
                ((OperationNode)_tableNodes.Matrix[index.RowIndex][index.ColumnIndex]).SetOperation(operationPlusValue);
            }
            else
            {
                _tableNodes.Matrix[index.RowIndex][index.ColumnIndex] = new OperandNode();
                _tableNodes.Matrix[index.RowIndex][index.ColumnIndex].Generate();
            }
        }
        public List<SelectNode> SelectedNodes
        {
            get
            {
                return _selectedNodes;
            }
            set
            {
                _selectedNodes = value;
            }
        }
        /// <summary>
        /// GenerateRandomTable sets it to 40, LoadModelTable sets it to the free-cell count, and
        /// TableUpdate raises it.
        /// </summary>
        public int TableNodesCount
        {
            get
            {
                return _tableNodesCount;
            }
            set
            {
                _tableNodesCount = value;
            }
        }
    }
}

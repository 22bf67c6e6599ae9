/*
 * Picks at random, among the table's free cells, the numbers and signs an exercise leaves unknown.
 * Each pick holds a copy of its cell's node, so the table stays as it is. When only one kind is
 * to be picked (one unknown), the kind is chosen at random among those the table has enough of.
 */
using System.Collections.Generic;
using Expression;
using Utilities;
using static ObjectName.Constant;

namespace Table
{
    public class SelectAlgorithm
    {
        private CustomMatrix<ExpressionNode> _table;
        private int _operandSelectCount;
        private int _operationSelectCount;
        private bool _selectOperandOrOperation;
        private List<SelectNode> _selectedNodes = new List<SelectNode>();

        public SelectAlgorithm(CustomMatrix<ExpressionNode> table, int operandSelectCount, int operationSelectCount,
            bool selectOperandOrOperation)
        {
            _table = table;
            _operandSelectCount = operandSelectCount;
            _operationSelectCount = operationSelectCount;
            _selectOperandOrOperation = selectOperandOrOperation;
        }

        /// <summary>
        /// True when all the wanted nodes were found. With an operand range type other than 0 it
        /// takes at most one two-digit number where one-digit ones suffice, since an exercise holds
        /// one two-digit operand.
        /// </summary>
        public bool Perform(int operandRangeType)
        {
            _selectedNodes.Clear();
            List<Index> operands = FreeCells(ExerciseNodeType.operand);
            List<Index> operations = FreeCells(ExerciseNodeType.operation);
            int operandCount = _operandSelectCount;
            int operationCount = _operationSelectCount;

            if (_selectOperandOrOperation)
            {
                bool operationsEnough = operations.Count >= operationCount;
                if (operands.Count >= operandCount && (!operationsEnough || UnityEngine.Random.Range(0, 2) == 0))
                {
                    operationCount = 0;
                }
                else
                {
                    operandCount = 0;
                }
            }

            if (operandRangeType != 0)
            {
                operands = OneTwoDigitNumberFirst(operands);
            }
            Take(operands, operandCount);
            Take(operations, operationCount);
            return _selectedNodes.Count == operandCount + operationCount;
        }

        private List<Index> FreeCells(ExerciseNodeType type)
        {
            List<Index> cells = new List<Index>();
            for (int row = 0; row < _table.Matrix.Count; row++)
            {
                for (int column = 0; column < _table.Matrix[row].Count; column++)
                {
                    if (_table.Matrix[row][column].IsFree && _table.Matrix[row][column].Type == type)
                    {
                        cells.Add(new Index(row, column));
                    }
                }
            }
            List<int> order = new RandomArray(new Range(0, cells.Count - 1), cells.Count).Generate();
            return order.ConvertAll(i => cells[i]);
        }

        private List<Index> OneTwoDigitNumberFirst(List<Index> cells)
        {
            List<Index> ordered = new List<Index>();
            List<Index> moreTwoDigit = new List<Index>();
            bool twoDigitTaken = false;
            foreach (Index cell in cells)
            {
                bool twoDigit = Node(cell).RangeTpye != RangeType.rangeType1to9;
                if (twoDigit && twoDigitTaken)
                {
                    moreTwoDigit.Add(cell);
                }
                else
                {
                    ordered.Add(cell);
                    twoDigitTaken |= twoDigit;
                }
            }
            ordered.AddRange(moreTwoDigit);
            return ordered;
        }

        private void Take(List<Index> cells, int count)
        {
            for (int i = 0; i < count && i < cells.Count; i++)
            {
                ExpressionNode node = Node(cells[i]);
                ExpressionNode copy = node.Type == ExerciseNodeType.operand ? (ExpressionNode)new OperandNode(node) : new OperationNode(node);
                _selectedNodes.Add(new SelectNode(copy, cells[i]));
            }
        }

        private ExpressionNode Node(Index cell)
        {
            return _table.Matrix[cell.RowIndex][cell.ColumnIndex];
        }

        public List<SelectNode> SelectedNodes
        {
            get { return _selectedNodes; }
        }
    }
}

/*
 * The table's state shared with the views: the 4-by-10 grid of nodes as shown, the cells
 * regenerated since the last table, and the level's selection settings that Configure copies.
 * OperandPercent is the share of number birds in the table; TableController fills the rest with
 * signs.
 */
using System.Collections.Generic;
using Exercise;
using Level;
using Utilities;

namespace Table
{
    public class TableModel : Interfaces.IModel
    {
        /// <summary>
        /// The constructor gives it numberOfRowsTable empty rows; no code in this class adds the
        /// columns.
        /// </summary>
        private CustomMatrix<ExerciseNode> _tableNodes = new CustomMatrix<ExerciseNode>();
        private List<Index> _regeneratedIndexList = new List<Index>();
        private int _operandSelectCount;
        private int _operationSelectCount;
        private bool _selectOperandOrOperation;
        private Range _operandRange;
        private Range _operationRange;
        private int _operandRangeType;
        private LevelComplexity _levelComplexity;

        public TableModel()
        {
            for (int row = 0; row < ObjectName.Constant.numberOfRowsTable; row++)
            {
                _tableNodes.Matrix.Add(new List<ExerciseNode>());
            }
        }

        /// <summary>
        /// Copies each setting into its own field, so later reassigning a field of the LevelModel
        /// does not reach the table; until Configure runs, the counts read 0 and the flag false.
        /// </summary>
        public void Configure(LevelModel levelConfigParam, LevelComplexity complexity)
        {
            _operandSelectCount = levelConfigParam.operandSelectCount;
            _operationSelectCount = levelConfigParam.operationSelectCount;
            _selectOperandOrOperation = levelConfigParam.selectOperandOrOperation;
            _operandRange = levelConfigParam.operandRange;
            _operationRange = levelConfigParam.operationRange;
            _operandRangeType = levelConfigParam.operandRangeType;
            _levelComplexity = complexity;
        }

        /// <summary>
        /// Returns the live matrix, not a copy, so what a caller changes in it is what the views
        /// see.
        /// </summary>
        public CustomMatrix<ExerciseNode> TableNodes
        {
            get { return _tableNodes; }
        }

        /// <summary>
        /// Also the live list; the model itself never clears it.
        /// </summary>
        public List<Index> RegeneratedIndexList
        {
            get { return _regeneratedIndexList; }
        }

        public int OperandSelectCount
        {
            get { return _operandSelectCount; }
        }

        public int OperationSelectCount
        {
            get { return _operationSelectCount; }
        }

        public bool SelectOperandOrOperation
        {
            get { return _selectOperandOrOperation; }
        }

        public Range OperandRange
        {
            get { return _operandRange; }
        }

        public Range OperationRange
        {
            get { return _operationRange; }
        }

        public int OperandRangeType
        {
            get { return _operandRangeType; }
        }

        public LevelComplexity LevelComplexity
        {
            get { return _levelComplexity; }
        }

        public int OperandPercent
        {
            get
            {
                // Integer division truncates: 2 operands and 1 sign give 200 / 3 = 66; with both
                // counts 0 it returns 100 instead of dividing by zero.
                int selectCount = _operandSelectCount + _operationSelectCount;
                return selectCount == 0 ? 100 : 100 * _operandSelectCount / selectCount;
            }
        }
    }
}

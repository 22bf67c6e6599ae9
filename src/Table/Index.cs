/*
 * A cell of the 4-by-10 table; GetIndex gives its row-major number, row * 10 + column, the number
 * in the cell's "TableObject" name.
 */
namespace Table
{
    public class Index
    {
        private int _rowIndex;
        private int _columnIndex;

        public Index(int rowIndex, int columnIndex)
        {
            _rowIndex = rowIndex;
            _columnIndex = columnIndex;
        }

        public int GetIndex()
        {
            return _rowIndex * ObjectName.Constant.numberOfColumnsTable + _columnIndex;
        }

        public int RowIndex
        {
            get { return _rowIndex; }
        }

        public int ColumnIndex
        {
            get { return _columnIndex; }
        }
    }
}

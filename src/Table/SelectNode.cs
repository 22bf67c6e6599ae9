/*
 * A table node picked for an exercise: a copy of the cell's node and the cell it came from.
 * ExerciseController marks it used once it stands in the exercise.
 */
using Expression;

namespace Table
{
    public class SelectNode
    {
        private ExpressionNode _expressionNode;
        private Index _index;
        private bool _isUsed;

        public SelectNode(ExpressionNode expressionNode, Index index)
        {
            _expressionNode = expressionNode;
            _index = index;
        }

        public ExpressionNode ExpressionNode
        {
            get { return _expressionNode; }
        }

        public Index Index
        {
            get { return _index; }
        }

        public bool IsUsed
        {
            get { return _isUsed; }
            set { _isUsed = value; }
        }
    }
}

/*
 * Builds arithmetic exercises from the nodes a player picked out of a table, checks the player's
 * answers, and publishes the result into a model shared by every instance. Generation places the
 * selected operands and operations into random free slots and fills the other slots with random
 * values. Repair passes then try to make the result a non-negative integer no larger than 5000. If
 * repair fails, flags name the operation kinds to turn into plus in the table, and
 * GenerateNewExercise calls itself again after ChaneOperationInTable. A successful exercise is
 * written to the model as display nodes plus prompter pairs, and the game view gets
 * "OnExerciseReady". OnInitialize must run and SelectedNodes must be assigned before
 * GenerateNewExercise.
 */
using Expression;
using GameControl;
using Level;
using ObjectName;
using static ObjectName.Constant;
using System;
using System.Collections.Generic;
using Table;
using UnityEngine;

namespace Exercise
{
    /// <summary>
    /// Most interface callbacks are empty here; the real work runs through GenerateNewExercise and
    /// OnAnswerApplied, using the instance lists below and the static model.
    /// </summary>
    public class ExerciseController : Interfaces.IController
    {
        #region Private Members

        /// <summary>
        /// Nodes the player selected from the table, shared by reference with whoever assigns
        /// SelectedNodes; this class sets their IsUsed flags and may rewrite their operation
        /// values.
        /// </summary>
        private List<SelectNode> _selectedNodes;
        /// <summary>
        /// Flat operand, operation, operand, ... list rebuilt from the slot lists; with n
        /// operations it holds 2n+1 nodes.
        /// </summary>
        private List<ExpressionNode> _expression;
        /// <summary>
        /// Always one longer than _operations after generation; operands i and i+1 are the left and
        /// right inputs of operation i.
        /// </summary>
        private List<OperandNode> _operands;
        private List<OperationNode> _operations;
        /// <summary>
        /// Value of _expression from the last GenerateExpression call; UpdateModel truncates it to
        /// an int before display.
        /// </summary>
        private float _result;
        /// <summary>
        /// Copied from the model's CountOfOperations; loops that bound themselves by this count
        /// skip any operation appended past it.
        /// </summary>
        private int _operationCount;
        /// <summary>
        /// These three flags are set whenever a minus, divide or multiply lands in an operation
        /// slot, and they decide which repair passes GenerateExpressionAndCheck runs first.
        /// </summary>
        private bool _isMinusOperationPresent;
        private bool _isDivideOperationPresent;
        private bool _isMultipyOperationPresent;
        private string _exerciseString;
        private string _answerString;

        /// <summary>
        /// Set when a repair cannot fix the exercise; GenerateNewExercise then changes the table
        /// and starts over instead of publishing.
        /// </summary>
        private bool _needChangeTable;
        /// <summary>
        /// Operation values from the model's operation range, padded by repetition so there is one
        /// entry per free operation slot.
        /// </summary>
        private List<int> _valueList;
        /// <summary>
        /// Each flag marks one operation kind whose first selected node ChaneOperationInTable turns
        /// into plus in the table.
        /// </summary>
        private bool _minusOperationChange;
        private bool _multipOperationChange;
        private bool _divideOperationChange;

        #endregion

        #region IController Members
        /// <summary>
        /// Static, so every controller instance reads and writes the same model; GetModel hands out
        /// this shared object.
        /// </summary>
        private static ExerciseModel _model = new ExerciseModel();

        /// <summary>
        /// Allocates the slot lists and clears the flags; generation dereferences these lists, so
        /// this must run before GenerateNewExercise.
        /// </summary>
        public void OnInitialize()
        {
            _operands = new List<OperandNode>();
            _operations = new List<OperationNode>();
            _selectedNodes = new List<SelectNode>();
            _expression = new List<ExpressionNode>();
            _isMinusOperationPresent = false;
            _isDivideOperationPresent = false;
            _isMultipyOperationPresent = false;
            _exerciseString = string.Empty;
            _answerString = string.Empty;
            _needChangeTable = false;
            _minusOperationChange = false;
            _multipOperationChange = false;
            _divideOperationChange = false;

            _valueList = new List<int>();
        }

        /// <summary>
        /// Resets flags and strings for a new level but keeps the lists and the selected nodes.
        /// </summary>
        public void OnStartLevel()
        {
            _isMinusOperationPresent = false;
            _isDivideOperationPresent = false;
            _isMultipyOperationPresent = false;
            _exerciseString = string.Empty;
            _answerString = string.Empty;
            _needChangeTable = false;
            _minusOperationChange = false;
            _multipOperationChange = false;
            _divideOperationChange = false;
        }

        /// <summary>
        /// Interface callbacks that this controller leaves empty.
        /// </summary>
        public void OnTimer()
        {
        }

        public void OnRightAnswer()
        {
        }

        public void OnWrongAnswer()
        {
        }

        public void OnPlay()
        {
        }



        public void OnNewExerciseGenerated()
        {
        }

        public void OnNewTableGenerated()
        {
        }
        public void HandleAnswer(string nameOfClickedAnswerObject)
        {

        }
        /// <summary>
        /// A right answer always triggers "OnRightAnswer"; a wrong one triggers "OnWrongAnswer"
        /// only when checkOnly is false, so a check-only call stays silent on a wrong answer.
        /// </summary>
        public void OnAnswerApplied(bool checkOnly)
        {
            bool isRight = CheckExercise();
           
            // Finds the view by its object name; SendMessage calls the named method on that
            // object's components.
            GameObject gameView = GameObject.Find(ObjectName.ObjectName.gameView);
            
            if (isRight)
            {
				gameView.SendMessage("OnRightAnswer");
            }
            else
            {
                if (!checkOnly)
                {
					gameView.SendMessage("OnWrongAnswer");
                }
            }
        }
        #endregion

        #region Public static Members
        /// <summary>
        /// Loops by recursion: each failed attempt changes operations in the table, and the next
        /// attempt regenerates from scratch. Only a successful attempt reaches UpdateModel.
        /// </summary>
        public void GenerateNewExercise()
        {
            GenerateExercise();
            if (!_needChangeTable)
            {
                UpdateModel();
            }
            else
            {
                // Also clears _needChangeTable and the change flags, so the recursive attempt
                // starts with clean failure state.
                ChaneOperationInTable();
                GenerateNewExercise();
            }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Order matters: the slots must exist before ranges are set, and ranges must be set before
        /// values are generated and repaired.
        /// </summary>
        private void GenerateExercise()
        {
            GenerateEmptyExercise();
            ConfigureRange();
            GenerateExpressionAndCheck();
        }
        /// <summary>
        /// Creates n operations and n+1 operands as fresh default nodes; for example, 3 operations
        /// give 4 operands. The presence flags are reset because no node has been placed yet.
        /// </summary>
        private void GenerateEmptyExercise()
        {
            _operands.Clear();
            _operations.Clear();
            _operationCount = _model.CountOfOperations;
            for (int i = 0; i < _operationCount; i++)
            {
                _operands.Add(new OperandNode());
                _operations.Add(new OperationNode());
            }
            // The trailing operand that closes the expression.
            _operands.Add(new OperandNode());
            _isMinusOperationPresent = false;
            _isDivideOperationPresent = false;
            _isMultipyOperationPresent = false;
        }
        /// <summary>
        /// Every operand gets the 1..9 range and the level complexity; every operation gets the
        /// model's operation range.
        /// </summary>
        private void ConfigureRange()
        {
            Range range = new Range(1, 9);
            for (int i = 0; i < _operands.Count; i++)
            {
                _operands[i].Range = range;
                _operands[i].LevelComplexity = _model.LevelComplexity;
            }

            Range rangeForOperation = _model.OperationRange;
            for (int i = 0; i < _operations.Count; i++)
            {
                _operations[i].Range = rangeForOperation;
            }
        }
        /// <summary>
        /// Places only the selected nodes not already marked IsUsed, such as those placed earlier
        /// by ApplyMinusOperationImprovement.
        /// </summary>
        private void FillSelectedAnswer()
        {
            for (int i = 0; i < _selectedNodes.Count; i++)
            {
                if (_selectedNodes[i].IsUsed == false)
                {
                    Fill(_selectedNodes[i]);
                }
            }
        }
        /// <summary>
        /// Collects the free slots of the node's kind and puts the selected node into one chosen at
        /// random. If no slot is free, the node is not placed. The method returns true either way.
        /// </summary>
        private bool Fill(SelectNode expressionSelected)
        {
            List<int> pos = new List<int>();

            if (expressionSelected.ExpressionNode.Type == ExerciseNodeType.operand)
            {
                for (int i = 0; i < _operands.Count; i++)
                {
                    if (_operands[i].IsFree) pos.Add(i);
                }
                if (pos.Count > 0)
                {
                    int rnd = UnityEngine.Random.Range(0, pos.Count);
                    // The slot now holds the selected node object itself, so later changes to this
                    // slot, such as SetOperation, are seen through _selectedNodes too.
                    _operands[pos[rnd]] = (OperandNode)expressionSelected.ExpressionNode;
                    _operands[pos[rnd]].IsFree = false;
                    // Marking the node not known makes GeneratePrompterList emit a prompter pair
                    // for it, keyed by its table index.
                    _operands[pos[rnd]].IsKnown = false;
                    // Remembers the table cell this node came from, for prompter pairs and for
                    // ChangeTableNode.
                    _operands[pos[rnd]].TableSourceIndex = expressionSelected.Index.GetIndex();
                }
            }
            else
            {
                for (int i = 0; i < _operations.Count; i++)
                {

                    if (_operations[i].IsFree) pos.Add(i);
                }
                if (pos.Count > 0)
                {
                    int rnd = UnityEngine.Random.Range(0, pos.Count);
                    _operations[pos[rnd]] = (OperationNode)expressionSelected.ExpressionNode;
                    _operations[pos[rnd]].IsFree = false;
                    _operations[pos[rnd]].IsKnown = false;
                    _operations[pos[rnd]].TableSourceIndex = expressionSelected.Index.GetIndex();

                    // A placed selected operation can also trigger the repair passes for its kind.
                    if (expressionSelected.ExpressionNode.Value == operationMinusValue) _isMinusOperationPresent = true;
                    if (expressionSelected.ExpressionNode.Value == operationDivideValue) _isDivideOperationPresent = true;
                    if (expressionSelected.ExpressionNode.Value == operationMultiplyValue) _isMultipyOperationPresent = true;
                }
            }
            return true;
        }
        /// <summary>
        /// Fills every slot still free. Operands get values from their range type, and operations
        /// get values drawn from the model's operation range.
        /// </summary>
        private void GenerateOperandsAndOperations()
        {
            int typeOfRange = _model.OperandRangeType;
            int operandCount = _operationCount + 1;
            int steps = (int)((double)operandCount / 2 + 0.5);
            int twoDigitRangeCount = 0;

            // With a wider range type, at most one operand gets that range and the rest get 1..9.
            // If a selected operand already has a wider range, the count starts above zero and
            // every free operand gets 1..9.
            if (typeOfRange != operandRageBasicType)
            {
                for (int i = 0; i < _selectedNodes.Count; i++)
                {
                    if (_selectedNodes[i].ExpressionNode.Type == ExerciseNodeType.operand &&
                        _selectedNodes[i].ExpressionNode.RangeTpye != RangeType.rangeType1to9) twoDigitRangeCount++;
                }

                for (int i = 0; i < _operands.Count; i++)
                {
                    if (_operands[i].IsFree)
                    {
                        if (twoDigitRangeCount == 0)
                        {
                            // The integer from the model is cast directly to the range type enum.
                            _operands[i].RangeTpye = (ObjectName.Constant.RangeType)typeOfRange;
                            _operands[i].Generate();
                            twoDigitRangeCount++;
                        }
                        else
                        {
                            _operands[i].RangeTpye = RangeType.rangeType1to9;
                            _operands[i].Generate();
                        }
                    }
                }
            }
            else
            {
                // With the basic range type, every free operand is generated in 1..9.
                for (int i = 0; i < _operands.Count; i++)
                {
                    if (_operands[i].IsFree)
                    {
                        _operands[i].RangeTpye = RangeType.rangeType1to9;
                        _operands[i].Generate();
                    }
                }
            }

            // Padding below changes only this new list, not the list it was built from.
            _valueList = new List<int>(_model.OperationRange.GetValueList());
            int freeOperationCount = 0;

            for (int i = 0; i < _operations.Count; i++)
            {
                if (_operations[i].IsFree) freeOperationCount++;
            }
            if (freeOperationCount != 0 && _valueList.Count != 0)
            {
                // Repeats values from the front until there is one per free slot; for example, 3
                // free slots and values [plus, minus] become [plus, minus, plus].
                int diff = freeOperationCount - _valueList.Count;
                int index = 0;
                while (diff > 0)
                {
                    _valueList.Add(_valueList[index]);
                    index++;
                    diff--;
                }

                // Indices from RandomArray choose which value each free slot gets, taken in order.
                RandomArray randArray = new RandomArray(new Range(0, _valueList.Count - 1), _valueList.Count);
                randArray.Generate();
                index = 0;
                for (int i = 0; i < _operations.Count; i++)
                {
                    if (_operations[i].IsFree)
                    {
                        // The free slot is replaced by a new node built from the value, so the old
                        // default node is dropped.
                        _operations[i] = new OperationNode(_valueList[randArray.randomArray[index]]);
                        index++;

                        if (_operations[i].Value == operationMinusValue) _isMinusOperationPresent = true;
                        if (_operations[i].Value == operationDivideValue) _isDivideOperationPresent = true;
                        if (_operations[i].Value == operationMultiplyValue) _isMultipyOperationPresent = true;
                    }
                }
            }
        }
        /// <summary>
        /// Needs at least three nodes, alternating operand and operation. If every operation has
        /// the same priority as the first one, it evaluates strictly left to right, e.g. 8 - 3 + 2
        /// gives (8 - 3) + 2 = 7. Any mixed priority sends the whole list to CalculateWithPrority.
        /// </summary>
        private float Calculate(List<ExpressionNode> expression)
        {
            float result = 0;
            int priority = expression[1].GetPriority();
            // Operations sit at odd indices; index 1 is the reference, so the scan starts at 3.
            for (int i = 3; i < expression.Count; i++)
            {
                if (expression[i].Type == ExerciseNodeType.operation &&
                    priority != expression[i].GetPriority())
                {
                    return CalculateWithPrority(expression);
                }
            }
            result = expression[0].Value;
            for (int i = 1; i < expression.Count; i += 2)
            {
                // The node at each odd index must really be an OperationNode, or this cast throws.
                result = ((OperationNode)(expression[i])).Perform(result, expression[i + 1].Value);
            }
            return result;
        }
        /// <summary>
        /// Converts the list to postfix with an operator stack and then evaluates it. For a op1 b
        /// op2 c, where op2 has the larger priority, the postfix is a b c op2 op1, which is a op1
        /// (b op2 c).
        /// </summary>
        private float CalculateWithPrority(List<ExpressionNode> expression)
        {
            List<ExpressionNode> postfix = new List<ExpressionNode>();
            Stack<ExpressionNode> stackOperands = new Stack<ExpressionNode>();
            Stack<ExpressionNode> stackOperation = new Stack<ExpressionNode>();
            for (int i = 0; i < expression.Count; ++i)
            {
                if (expression[i].Type == ExerciseNodeType.operand)
                {
                    postfix.Add(expression[i]);
                }
                else
                {
                    // Popping on equal priority keeps operations of the same level
                    // left-associative, so a - b - c becomes (a - b) - c.
                    while ((stackOperation.Count != 0) && stackOperation.Peek().GetPriority() >= expression[i].GetPriority())
                    {
                        postfix.Add(stackOperation.Peek());
                        stackOperation.Pop();
                    }
                    stackOperation.Push(expression[i]);
                }
            }

            while (stackOperation.Count != 0)
            {
                postfix.Add(stackOperation.Peek());
                stackOperation.Pop();
            }

            for (int i = 0; i < postfix.Count; ++i)
            {
                if (postfix[i].Type == ExerciseNodeType.operand)
                {
                    stackOperands.Push(postfix[i]);
                }
                else
                {
                    // The first value popped is the right-hand input, which matters for minus and
                    // divide.
                    float y = stackOperands.Peek().Value;
                    stackOperands.Pop();

                    float x = stackOperands.Peek().Value;
                    stackOperands.Pop();

                    OperationNode op = (OperationNode)postfix[i];
                    float res = op.Perform(x, y);

                    // Intermediate results go back on the stack as new operand nodes.
                    OperandNode myResult = new OperandNode(res);
                    stackOperands.Push(myResult);
                }
            }

            return stackOperands.Peek().Value;
        }
        /// <summary>
        /// Rebuilds _expression from the slots, stores its value in _result, and returns a sum of
        /// failure constants: negative, fractional, and over 5000. Callers test the sum with &amp;,
        /// so each constant must be a separate bit. A result such as -2.5 sets both the negative
        /// and the fractional bits.
        /// </summary>
        private int GenerateExpression()
        {
            int errors = 0;
            _expression.Clear();
            for (int i = 0; i < _operations.Count; i++)
            {
                _expression.Add(_operands[i]);
                _expression.Add(_operations[i]);
            }
            _expression.Add(_operands[_operands.Count - 1]);
            _result = Calculate(_expression);

            if (_result < 0)
            {
                errors += expressionGeneratedFailedforNegative;
            }
            // A fractional value such as 7 / 2 = 3.5 differs from its truncation 3 and counts as a
            // divide failure.
            if (_result != (int)_result)
            {
                errors += expressionGeneratedFailedforDivide;
            }
            // Any result above 5000 is reported as a multiply failure.
            if (_result > 5000)
            {
                errors += expressionGeneratedFailedforMultiply;
            }
            return errors;
        }
        /// <summary>
        /// Returns the largest divisor of number below itself, e.g. 12 gives 6 and 9 gives 3. It
        /// returns 1 for primes and for any number up to 2, so callers treat 1 as "no useful
        /// factor".
        /// </summary>
        private float GetFactor(float number)
        {
            for (int i = (int)number - 1; i > 0; i--)
            {
                if (number % i == 0) return i;
            }
            return 1;
        }

        #endregion

        public Interfaces.IModel GetModel()
        {
            return _model;
        }

        #region Public Properties
        /// <summary>
        /// Must be assigned before GenerateNewExercise; the list is kept by reference and this
        /// class changes its nodes.
        /// </summary>
        public List<SelectNode> SelectedNodes
        {
            set { _selectedNodes = value; }
            get { return _selectedNodes; }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Empties the model, writes the expression nodes according to the current level
        /// complexity, then always appends the equal sign and the answer, and finally tells the
        /// game view the exercise is ready.
        /// </summary>
        private void UpdateModel()
        {
            LevelComplexity levelComplexity = GameController.GetInstance().levelManager.GetCurrentLevelComplexity();

            // An always-true predicate makes RemoveAll empty the list.
            _model.ExerciseNodes.RemoveAll(PredicateAll);
            _model.PrompterPairs.RemoveAll(PredicateAll);

            if (levelComplexity == LevelComplexity.entertainment)
            {
                UpdateModelForEntertainment();
            }
            else
            {
                GeneratePrompterList();
                for (int i = 0; i < _expression.Count; i++)
                {
                    // Outside entertainment mode, every node is written with its own IsKnown value
                    // and fixed values for the other flags.
                    _model.ExerciseNodes.Add(new ExerciseNode(_expression[i].GetString(), _expression[i].Type, _expression[i].IsKnown, true, true, false));
                }
            }

            _model.ExerciseNodes.Add(new ExerciseNode("=", ExerciseNodeType.equalSign, true, true, true, false));

            // Truncation removes the fraction from the text, e.g. 12.0 is shown as "12".
            _result = (int)_result;

            _model.ExerciseNodes.Add(new ExerciseNode(_result.ToString(), ExerciseNodeType.answer, true, true, true, false));

            GameObject gameView = GameObject.Find(ObjectName.ObjectName.gameView);
            
            gameView.SendMessage("OnExerciseReady");
        }
        /// <summary>
        /// Prompter pairs come from the last generated _expression first. If any slot is known, the
        /// expression is rebuilt from the slots; known nodes get true flags and unknown ones get
        /// false. If no slot is known, the slots are replaced by 3 operations and 4 fresh operands,
        /// all written with false flags, whatever the configured operation count.
        /// </summary>
        private void UpdateModelForEntertainment()
        {
            GeneratePrompterList();
            bool hasKnownNode = false;
            for (int i = 0; i < _operands.Count; i++)
            {
                if (_operands[i].IsKnown) hasKnownNode = true;
            }
            for (int i = 0; i < _operations.Count; i++)
            {
                if (_operations[i].IsKnown) hasKnownNode = true;
            }
            if (hasKnownNode)
            {
                _expression.Clear();
                for (int i = 0; i < _operations.Count; i++)
                {
                    _expression.Add(_operands[i]);
                    _expression.Add(_operations[i]);
                }
                // The operand at index _operationCount is the last one when the lists have their
                // generated sizes.
                _expression.Add(_operands[_operationCount]);
                for (int i = 0; i < _expression.Count; i++)
                {
                    if (_expression[i].IsKnown)
                    {
                        _model.ExerciseNodes.Add(new ExerciseNode(_expression[i].GetString(), _expression[i].Type, true, true, true, false));
                    }
                    else
                    {
                        _model.ExerciseNodes.Add(new ExerciseNode(_expression[i].GetString(), _expression[i].Type, false, false, false, false));
                    }
                }
            }
            else
            {
                _operands.Clear();
                _operations.Clear();
                for (int i = 0; i < 3; i++)
                {
                    _operands.Add(new OperandNode());
                    _operations.Add(new OperationNode());
                }
                _operands.Add(new OperandNode());
                _expression.Clear();
                for (int i = 0; i < _operations.Count; i++)
                {
                    _expression.Add(_operands[i]);
                    _expression.Add(_operations[i]);
                }
                _expression.Add(_operands[_operands.Count - 1]);
                for (int i = 0; i < _expression.Count; i++)
                {
                    _model.ExerciseNodes.Add(new ExerciseNode(_expression[i].GetString(), _expression[i].Type, false, false, false, false));
                }
            }
        }
        /// <summary>
        /// Adds one pair per unknown node: its table source index and its position in _expression,
        /// where operands sit at even positions and operations at odd ones. For [3, op, 5] with op
        /// unknown, the pair is (op's table index, 1). NumberOfUnknowns is then set to the count.
        /// </summary>
        private void GeneratePrompterList()
        {
            int unknownCount = 0;
            for (int i = 0; i < _expression.Count; i++)
            {
                if (!_expression[i].IsKnown)
                {
                        _model.PrompterPairs.Add(new PrompterPair(_expression[i].TableSourceIndex, i));
                        unknownCount++;
                }
            }
            if (_model.NumberOfUnknowns != unknownCount) _model.NumberOfUnknowns = unknownCount;
        }
        /// <summary>
        /// Two overloads, because RemoveAll on each list needs a predicate of that list's element
        /// type.
        /// </summary>
        private static bool PredicateAll(ExerciseNode item)
        { return true; }
        private static bool PredicateAll(PrompterPair item)
        { return true; }
        /// <summary>
        /// Reads the visible model nodes back into an expression, calculates it, and compares the
        /// value with the visible answer. Operands and operations must alternate, starting and
        /// ending with an operand; equal signs are skipped, and any other node type rejects the
        /// exercise.
        /// </summary>
        private bool CheckExercise()
        {
            bool result = false;
            List<ExpressionNode> expression = new List<ExpressionNode>();
            List<ExerciseNode> exerciseList = _model.ExerciseNodes;
            int answer = 0;
            bool parsStart = true;

            // Fewer than minExerciseSize nodes is rejected before anything is parsed.
            if (exerciseList.Count < minExerciseSize) return false;

            // The strings are refreshed on every check that gets past the size test, whatever the
            // outcome.
            PrepareExerciseAndAnswerStrings();

            for (int i = 0; i < exerciseList.Count; i++)
            {
                if (exerciseList[i].IsShow)
                {
                    // parsStart means an operand is expected next. An operand arriving when one is
                    // not expected falls through to the last branch and rejects the exercise, so
                    // "3 5" fails.
                    if (parsStart)
                    {
                        if (exerciseList[i].Type == ExerciseNodeType.operand)
                        {
                            // int.Parse throws on text that is not an integer.
                            expression.Add(new ExpressionNode(int.Parse(exerciseList[i].Value), exerciseList[i].Type));
                            parsStart = false;
                            continue;
                        }
                    }
                    if (exerciseList[i].Type == ExerciseNodeType.operation)
                    {
                        if (parsStart) return false;
                        expression.Add(new OperationNode(exerciseList[i].Value));
                        parsStart = true;
                    }
                    else if (exerciseList[i].Type == ExerciseNodeType.answer)
                    {
                        // If several answer nodes are visible, the last one wins.
                        answer = int.Parse(exerciseList[i].Value);
                    }
                    else if (exerciseList[i].Type != ExerciseNodeType.equalSign)
                    {
                        return false;
                    }
                }
            }
            // A trailing operation leaves parsStart true, so "3 +" is rejected, as is anything
            // shorter than a b c.
            if (expression.Count < 3 || parsStart) return false;
            float res = Calculate(expression);
            // Float compared with int exactly; only an integral result can equal the answer.
            if (res == answer)
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Joins the visible operands and operations with a trailing space each and collects the
        /// answer text, e.g. "3 + 5 " and "8"; the equal sign is left out.
        /// </summary>
        private void PrepareExerciseAndAnswerStrings()
        {
            _exerciseString = string.Empty;
            _answerString = string.Empty;
            for (int j = 0; j < _model.ExerciseNodes.Count; j++)
            {
                if (_model.ExerciseNodes[j].IsShow)
                {
                    if (_model.ExerciseNodes[j].Type == ExerciseNodeType.operand)
                    {
                        _exerciseString += _model.ExerciseNodes[j].Value + " ";
                    }
                    else if (_model.ExerciseNodes[j].Type == ExerciseNodeType.operation)
                    {
                        _exerciseString += _model.ExerciseNodes[j].Value + " ";
                    }
                    else if (_model.ExerciseNodes[j].Type == ExerciseNodeType.answer)
                    {
                        _answerString += _model.ExerciseNodes[j].Value;
                    }
                }
            }
        }
        /// <summary>
        /// Turns free minus operations into plus one at a time, stopping at the first clean
        /// evaluation. If the result is still negative, it appends a known plus and a known operand
        /// of -result + 1, e.g. 5 for a result of -4, and evaluates again.
        /// </summary>
        private void CorrecteExercise()
        {
            List<int> pos = new List<int>();
            for (int i = 0; i < _operations.Count; i++)
            {
                if (_operations[i].IsFree) pos.Add(i);
            }

            for (int i = 0; i < pos.Count; i++)
            {
                if (_operations[pos[i]].Value == operationMinusValue)
                {
                    _operations[pos[i]].Value = operationPlusValue;
                    _operations[pos[i]].SetOperation(operationPlusValue);

                    if (GenerateExpression() == expressionGeneratedSuccessfully)
                    {
                        break;
                    }
                }
            }

            if (_result < 0)
            {
                _operations.Add(new OperationNode(operationPlusValue));
                _operations[_operations.Count - 1].IsFree = false;
                _operations[_operations.Count - 1].IsKnown = true;
                _operands.Add(new OperandNode(_result * -1 + 1));
                _operands[_operands.Count - 1].IsFree = false;
                _operands[_operands.Count - 1].IsKnown = true;

                GenerateExpression();
            }
        }
        /// <summary>
        /// Fills the selected nodes, generates the free slots, and runs the repair passes for the
        /// operation kinds present. It then evaluates and retries each failing kind once, stopping
        /// early whenever a repair asks for a table change. Any failure left at the end becomes
        /// change flags and sets _needChangeTable.
        /// </summary>
        private void GenerateExpressionAndCheck()
        {
            FillSelectedAnswer();

            GenerateOperandsAndOperations();

            if (_isMinusOperationPresent)
            {
                ImproveForNegativeAnswerNew();
                // A repair that sets _needChangeTable ends the attempt; the caller discards it and
                // changes the table.
                if (_needChangeTable) return;
            }
            if (_isMultipyOperationPresent)
            {
                ImproveOperandsForMultipyOperation();
            }
            if (_isDivideOperationPresent)
            {
                ImproveForDivideOperationNew();
                if (_needChangeTable) return;
            }

            int result = GenerateExpression();
            if ((result & expressionGeneratedFailedforNegative) != 0)
            {
                ImproveForNegativeAnswerNew();
                if (_needChangeTable) return;
                result = GenerateExpression();
            }
            if ((result & expressionGeneratedFailedforDivide) != 0)
            {
                ImproveForDivideOperationNew();
                if (_needChangeTable) return;
                result = GenerateExpression();
            }
            if ((result & expressionGeneratedFailedforMultiply) != 0)
            {
                ImproveForMultipyOperation();
                if (_needChangeTable) return;
                result = GenerateExpression();
            }
            if (result == expressionGeneratedSuccessfully)
            {
                // A clean final value can still hide a negative step; CheckForNegativeOperation
                // sets the table-change flags itself when it finds one.
                if (CheckForNegativeOperation())
                {
                    GenerateExpression();
                    _needChangeTable = false;
                }
            }
            else
            {
                // Each remaining failure bit selects the operation kind that ChaneOperationInTable
                // will turn into plus.
                if ((result & expressionGeneratedFailedforNegative) != 0) _minusOperationChange = true;
                if ((result & expressionGeneratedFailedforDivide) != 0) _divideOperationChange = true;
                if ((result & expressionGeneratedFailedforMultiply) != 0) _multipOperationChange = true;
                _needChangeTable = true;
            }
        }
        /// <summary>
        /// Evaluates strictly left to right, ignoring priority, and fails if the running value is
        /// negative right after any minus. For example, 2 + 3 - 7 + 9 fails at -2 even though the
        /// final value is 7.
        /// </summary>
        private bool CheckForNegativeOperation()
        {
            if (!_isMinusOperationPresent) return true;

            float localRezult = _operands[0].Value;
            for (int i = 0; i < _operations.Count; i++)
            {
                localRezult = _operations[i].Perform(localRezult, _operands[i + 1].Value);

                if (_operations[i].Value == operationMinusValue)
                {
                    if (localRezult < 0)
                    {
                        _minusOperationChange = true;
                        _needChangeTable = true;
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// First pass: scanning from the right, swaps the two operands of any operation whose pair
        /// alone gives a negative value. Second pass: swaps again wherever the left-to-right
        /// running value turns negative. If the final value is still negative, it raises the first
        /// operand when known, or else halves each known later operand.
        /// </summary>
        private void ImproveForNegativeAnswer()
        {
            float localRezult = _operands[0].Value;
            for (int i = _operations.Count - 1; i >= 0; i--)
            {
                localRezult = _operations[i].Perform(_operands[i].Value, _operands[i + 1].Value);
                if (localRezult < 0)
                {

                    OperandNode temp = new OperandNode(_operands[i + 1]);
                    _operands[i + 1] = _operands[i];
                    _operands[i] = temp;
                }
            }

            localRezult = _operands[0].Value;
            for (int i = 0; i < _operations.Count; i++)
            {
                localRezult = _operations[i].Perform(localRezult, _operands[i + 1].Value);
                if (localRezult < 0)
                {
                    OperandNode temp = new OperandNode(_operands[i + 1]);
                    _operands[i + 1] = _operands[i];
                    _operands[i] = temp;
                }
            }

            localRezult = _operands[0].Value;
            for (int i = 0; i < _operations.Count; i++)
            {
                localRezult = _operations[i].Perform(localRezult, _operands[i + 1].Value);
            }
            if (localRezult < 0)
            {
                if (_operands[0].IsKnown)
                {
                    // Lifts the first operand just past zero; a running value of -3 adds 4.
                    _operands[0].Value += localRezult * -1 + 1;
                }
                else
                {
                    for (int i = 1; i < _operands.Count; i++)
                    {
                        if (_operands[i].IsKnown)
                        {
                            _operands[i].Value -= (int)(_operands[i].Value / 2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks left to right and, at each minus where the right operand is larger and the running
        /// value is negative, swaps the operands so that, e.g., 3 - 7 becomes 7 - 3. If the full
        /// expression is still negative, stronger fixes follow in order, each checked again, and
        /// the last resort sets the table-change flags.
        /// </summary>
        private void ImproveForNegativeAnswerNew()
        {
            float localRezult = _operands[0].Value;

            for (int i = 0; i < _operations.Count; i++)
            {
                localRezult = _operations[i].Perform(localRezult, _operands[i + 1].Value);

                if (_operations[i].Value == operationMinusValue)
                {
                    // X and Y are the pair's own values, not the running value.
                    float X = _operands[i].Value;
                    float Y = _operands[i + 1].Value;
                    if (Y > X && localRezult < 0)
                    {
                        OperandNode temp = _operands[i];
                        _operands[i] = _operands[i + 1];
                        _operands[i + 1] = temp;

                        // After a swap, the running value is recomputed from the swapped pair
                        // alone.
                        localRezult = _operations[i].Perform(_operands[i].Value, _operands[i + 1].Value);
                    }
                }
            }
            if ((GenerateExpression() & expressionGeneratedFailedforNegative) != 0)
            {
                // Only the first minus is handled here. A known left operand is raised, a known
                // minus becomes plus, and otherwise every known multiply becomes plus.
                for (int i = 0; i < _operations.Count; i++)
                {
                    if (_operations[i].Value == operationMinusValue)
                    {
                        if (_operands[i].IsKnown)
                        {
                            // The int overload of Random.Range excludes its upper bound, so the
                            // operand rises by -result plus 1 to 5; a result of -4 adds 5 to 9.
                            _operands[i].Value += (int)(_result) * -1 + UnityEngine.Random.Range(1, 6);
                        }
                        else
                        {
                            if (_operations[i].IsKnown)
                            {
                                _operations[i].Value = operationPlusValue;
                                _operations[i].SetOperation(operationPlusValue);
                            }
                            else
                            {
                                for (int j = 0; j < _operations.Count; j++)
                                {
                                    if (_operations[j].Value == operationMultiplyValue && _operations[j].IsKnown)
                                    {
                                        _operations[j].Value = operationPlusValue;
                                        _operations[j].SetOperation(operationPlusValue);
                                    }
                                }
                            }
                        }

                        break;
                    }
                }
                if ((GenerateExpression() & expressionGeneratedFailedforNegative) != 0)
                {
                    for (int i = 1; i < _operands.Count; i++)
                    {
                        if (_operands[i].IsKnown)
                        {
                            // Halves by subtracting the truncated half, e.g. 9 becomes 5 and 8
                            // becomes 4; the first operand is skipped.
                            _operands[i].Value -= (int)(_operands[i].Value / 2);
                        }
                    }
                    if ((GenerateExpression() & expressionGeneratedFailedforNegative) != 0)
                    {
                        for (int i = 0; i < _operations.Count; i++)
                        {
                            // Known minus operations become plus one by one, returning as soon as
                            // the value is no longer negative.
                            if (_operations[i].Value == operationMinusValue && _operations[i].IsKnown)
                            {
                                _operations[i].Value = operationPlusValue;
                                _operations[i].SetOperation(operationPlusValue);
                                if ((GenerateExpression() & expressionGeneratedFailedforNegative) == 0)
                                {
                                    return;
                                }
                            }
                        }
                        _needChangeTable = true;
                        _minusOperationChange = true;
                    }
                }
            }
        }

        /// <summary>
        /// Puts each selected minus into the last free operation slot, scanning from the end, and
        /// marks it used so FillSelectedAnswer skips it.
        /// </summary>
        private void ApplyMinusOperationImprovement()
        {
            for (int i = 0; i < _selectedNodes.Count; i++)
            {
                if (_selectedNodes[i].ExpressionNode.Type == ExerciseNodeType.operation &&
                    _selectedNodes[i].ExpressionNode.Value == operationMinusValue)
                {
                    for (int j = _operations.Count - 1; j >= 0; j--)
                    {
                        if (_operations[j].IsFree)
                        {
                            _operations[j] = (OperationNode)_selectedNodes[i].ExpressionNode;
                            _operations[j].IsFree = false;
                            _operations[j].IsKnown = false;
                            _isMinusOperationPresent = true;
                            _selectedNodes[i].IsUsed = true;
                            break;
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Counts divides in the first _operationCount slots. One divide uses the first strategy
        /// and two use the second; any other count changes nothing.
        /// </summary>
        private void ImproveForDivideOperation()
        {
            int count = 0;
            for (int i = 0; i < _operationCount; i++)
            {
                if (_operations[i].Value == operationDivideValue)
                {
                    count++;
                }
            }
            if (count == 1)
            {
                ApplyDivideOperationImprovementFirstStrategy();
            }
            else if (count == 2)
            {

                ApplyDivideOperationImprovementSecondStrategy();
            }
        }
        /// <summary>
        /// For each multiply whose two operands both have a range other than 1..9, brings one of
        /// them into 1..9. It regenerates the free left operand, or else the free right one.
        /// Otherwise it swaps in a free operand from elsewhere that is already in 1..9.
        /// </summary>
        private void ImproveOperandsForMultipyOperation()
        {
            for (int i = 0; i < _operationCount; i++)
            {
                if (_operations[i].Value == operationMultiplyValue && _operands[i].RangeTpye != RangeType.rangeType1to9 && _operands[i + 1].RangeTpye != RangeType.rangeType1to9)
                {
                    if (_operands[i].IsFree)
                    {
                        _operands[i].RangeTpye = RangeType.rangeType1to9;
                        _operands[i].Generate();
                    }
                    else if (_operands[i + 1].IsFree)
                    {
                        _operands[i + 1].RangeTpye = RangeType.rangeType1to9;
                        _operands[i + 1].Generate();
                    }
                    else
                    {
                        int j;
                        for (j = 0; j < _operands.Count; j++)
                        {
                            if (_operands[j].IsFree && _operands[j].RangeTpye == RangeType.rangeType1to9)
                            {
                                OperandNode temp = _operands[i];
                                _operands[i] = _operands[j];
                                _operands[j] = temp;
                                break;
                            }
                        }
                        // j equal to Count means no free 1..9 operand was found, so the first free
                        // operand is regenerated in 1..9 and swapped into the left slot.
                        if (j == _operands.Count)
                        {
                            for (j = 0; j < _operands.Count; j++)
                            {
                                if (_operands[j].IsFree)
                                {
                                    _operands[j].RangeTpye = RangeType.rangeType1to9;
                                    _operands[j].Generate();

                                    OperandNode temp = _operands[i];
                                    _operands[i] = _operands[j];
                                    _operands[j] = temp;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Turns every known multiply into plus. If none is known, it only sets the multiply change
        /// flag; GenerateExpressionAndCheck sets _needChangeTable if the result still fails.
        /// </summary>
        private void ImproveForMultipyOperation()
        {
            bool found = false;
            for (int i = 0; i < _operationCount; i++)
            {
                if (_operations[i].Value == operationMultiplyValue && _operations[i].IsKnown)
                {
                    _operations[i].Value = operationPlusValue;
                    _operations[i].SetOperation(operationPlusValue);
                    found = true;
                }
            }
            if (!found) _multipOperationChange = true;
        }
        /// <summary>
        /// count is 1 plus the number of adjacent divide pairs, so ÷÷ gives 2 and ÷÷÷ gives 3. Two
        /// divides that are not adjacent still give 1, and counts above 3 change nothing.
        /// </summary>
        private void ImproveForDivideOperationNew()
        {
            int count = 1;
            for (int i = 0; i < _operationCount - 1; i++)
            {
                if (_operations[i].Value == operationDivideValue && _operations[i + 1].Value == operationDivideValue)
                {
                    count++;
                }
            }
            if (count == 1)
            {
                DivideOperationImprovementFirstStrategy();
            }
            else if (count == 2)
            {
                ApplyDivideOperationImprovementSecondStrategy();
            }
            else if (count == 3)
            {
                ApplyDivideOperationImprovementThirdStrategy();
            }
        }
        /// <summary>
        /// For each divide whose pair gives a fraction, it first swaps the operands if the right
        /// one is larger and returns if that divides exactly. Otherwise it rewrites free operands
        /// to make the pair divide exactly, or sets the table-change flags when neither operand is
        /// free.
        /// </summary>
        private void ApplyDivideOperationImprovementFirstStrategy()
        {
            for (int i = 0; i < _operationCount; i++)
            {
                if (_operations[i].Value == operationDivideValue)
                {
                    float X = _operands[i].Value;
                    float Y = _operands[i + 1].Value;
                    float localRezult = _operations[i].Perform(_operands[i].Value, _operands[i + 1].Value);
                    if (localRezult != (int)localRezult)
                    {
                        if (Y > X)
                        {
                            OperandNode temp = _operands[i];
                            _operands[i] = _operands[i + 1];
                            _operands[i + 1] = temp;
                            // Uses the values read before the swap, which now sit the other way
                            // round.
                            localRezult = Y / X;
                            if (localRezult == (int)localRezult) return;
                        }
                        if (_operands[i + 1].IsFree && _operands[i].IsFree)
                        {
                            // With both operands free, e.g. 9 ÷ 4, the right operand becomes 9's
                            // largest factor, 3. If the left operand is prime, the left becomes a
                            // multiple of the right instead.
                            float newResult = GetFactor(_operands[i].Value);
                            if (newResult != 1)
                            {
                                _operands[i + 1].Value = newResult;
                            }
                            else
                            {
                                _operands[i].Value = _operands[i + 1].Value * UnityEngine.Random.Range(1, (int)(_operands[i + 1].Value));
                            }
                        }
                        else if (_operands[i].IsFree)
                        {
                            _operands[i].Value = _operands[i + 1].Value * UnityEngine.Random.Range(1, (int)(_operands[i + 1].Value));
                        }
                        else if (_operands[i + 1].IsFree)
                        {
                            _operands[i + 1].Value = GetFactor(_operands[i].Value);
                        }
                        else
                        {
                            _needChangeTable = true;
                            _divideOperationChange = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For each divide, first puts the larger operand on the left, then repairs a fractional
        /// pair. Known operands (IsKnown true) may be rewritten; unknown ones only move. With both
        /// operands unknown, a known divide becomes plus; otherwise the operands are rearranged,
        /// and the table-change flags are set if that fails.
        /// </summary>
        private void DivideOperationImprovementFirstStrategy()
        {
            for (int i = 0; i < _operationCount; i++)
            {
                if (_operations[i].Value == operationDivideValue)
                {
                    float X = _operands[i].Value;
                    float Y = _operands[i + 1].Value;
                    if (Y > X)
                    {
                        OperandNode temp = _operands[i];
                        _operands[i] = _operands[i + 1];
                        _operands[i + 1] = temp;
                    }
                    float localRezult = _operations[i].Perform(_operands[i].Value, _operands[i + 1].Value);
                    if (localRezult != (int)localRezult)
                    {
                        if (_operands[i + 1].IsKnown)
                        {
                            // With a known right operand, 9 ÷ 4 becomes 9 ÷ 3.
                            float newOpperandValue1 = GetFactor(_operands[i].Value);
                            if (newOpperandValue1 != 1)
                            {
                                _operands[i + 1].Value = newOpperandValue1;
                            }
                            else
                            {
                                if (_operands[i].IsKnown)
                                {
                                    // The left operand is prime and known, so it becomes the right
                                    // operand times 1 to 8; e.g. 7 ÷ 2 becomes 2k ÷ 2.
                                    _operands[i].Value = _operands[i + 1].Value * UnityEngine.Random.Range(1, 9);
                                }
                                else
                                {
                                    // The factor here is 1, so the pair becomes x ÷ 1.
                                    _operands[i + 1].Value = newOpperandValue1;
                                }
                            }
                        }
                        else
                        {
                            if (_operands[i].IsKnown)
                            {
                                _operands[i].Value = _operands[i + 1].Value * UnityEngine.Random.Range(1, 9);
                            }
                            else
                            {
                                if (_operations[i].IsKnown)
                                {
                                    _operations[i].Value = operationPlusValue;
                                    _operations[i].SetOperation(operationPlusValue);
                                }
                                else
                                {
                                    // First tries rearranging existing operands; if that fails, it
                                    // rewrites a known operand moved into the pair.
                                    if (!FindOperandtoChange(i))
                                    {
                                        if (!FindFreeOperandtoChange(i))
                                        {
                                            _needChangeTable = true;
                                            _divideOperationChange = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For each raised flag, finds the first selected operation of that kind, turns it into
        /// plus, and asks the table controller to change the cell at its TableSourceIndex. All
        /// flags are then cleared, so the next attempt starts fresh.
        /// </summary>
        private void ChaneOperationInTable()
        {
            if (_minusOperationChange)
            {
                for (int i = 0; i < _selectedNodes.Count; i++)
                {
                    if (_selectedNodes[i].ExpressionNode.Type == ExerciseNodeType.operation &&
                        _selectedNodes[i].ExpressionNode.Value == operationMinusValue)
                    {
                        int index = _selectedNodes[i].ExpressionNode.TableSourceIndex;
                        _selectedNodes[i].ExpressionNode.Value = operationPlusValue;
                        ((OperationNode)(_selectedNodes[i].ExpressionNode)).SetOperation(operationPlusValue);
                        // The same node object may also sit in an operation slot, so the slot sees
                        // the new plus value as well.
                        GameController.GetInstance().tableController.ChangeTableNode(index);
                        break;
                    }
                }
                _minusOperationChange = false;
            }
            if (_multipOperationChange)
            {
                for (int i = 0; i < _selectedNodes.Count; i++)
                {
                    if (_selectedNodes[i].ExpressionNode.Type == ExerciseNodeType.operation &&
                        _selectedNodes[i].ExpressionNode.Value == operationMultiplyValue)
                    {
                        int index = _selectedNodes[i].ExpressionNode.TableSourceIndex;
                        _selectedNodes[i].ExpressionNode.Value = operationPlusValue;
                        ((OperationNode)(_selectedNodes[i].ExpressionNode)).SetOperation(operationPlusValue);
                        GameController.GetInstance().tableController.ChangeTableNode(index);
                        break;
                    }
                }
                _multipOperationChange = false;
            }
            if (_divideOperationChange)
            {
                for (int i = 0; i < _selectedNodes.Count; i++)
                {
                    if (_selectedNodes[i].ExpressionNode.Type == ExerciseNodeType.operation &&
                        _selectedNodes[i].ExpressionNode.Value == operationDivideValue)
                    {
                        int index = _selectedNodes[i].ExpressionNode.TableSourceIndex;
                        _selectedNodes[i].ExpressionNode.Value = operationPlusValue;
                        ((OperationNode)(_selectedNodes[i].ExpressionNode)).SetOperation(operationPlusValue);
                        GameController.GetInstance().tableController.ChangeTableNode(index);
                        break;
                    }
                }
                _divideOperationChange = false;
            }
            _needChangeTable = false;
        }
        /// <summary>
        /// Looks for an operand outside the pair at index and index+1 that divides exactly with one
        /// of them, and rotates it into the pair. For example, with 8 ÷ 5 and another operand 4,
        /// the 4 takes the right slot and the pair becomes 8 ÷ 4. With 3 ÷ 7 and another operand 6,
        /// the pair becomes 6 ÷ 3 and the 7 moves to 6's old place. Returns whether any rotation
        /// happened.
        /// </summary>
        private bool FindOperandtoChange(int index)
        {
            bool found = false;
            for (int i = 0; i < _operands.Count; i++)
            {
                if (i == index || i == index + 1) continue;

                float res;
                if (_operands[i].Value > _operands[index].Value)
                {
                    res = _operands[i].Value / _operands[index].Value;
                    if (res == (int)res)
                    {
                        OperandNode temp = _operands[index];
                        _operands[index] = _operands[i];
                        _operands[i] = _operands[index + 1];
                        _operands[index + 1] = temp;
                        found = true;
                        break;
                    }
                }
                else
                {
                    res = _operands[index].Value / _operands[i].Value;
                    if (res == (int)res)
                    {
                        OperandNode temp = _operands[index + 1];
                        _operands[index + 1] = _operands[i];
                        _operands[i] = temp;
                        found = true;
                        break;
                    }
                }

                if (_operands[i].Value > _operands[index + 1].Value)
                {
                    res = _operands[i].Value / _operands[index + 1].Value;
                    if (res == (int)res)
                    {
                        OperandNode temp = _operands[index];
                        _operands[index] = _operands[i];
                        _operands[i] = temp;
                        found = true;
                        break;
                    }
                }
                else
                {
                    res = _operands[index + 1].Value / _operands[i].Value;
                    if (res == (int)res)
                    {
                        OperandNode temp = _operands[index];
                        _operands[index] = _operands[index + 1];
                        _operands[index + 1] = _operands[i];
                        _operands[i] = temp;
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }
        /// <summary>
        /// Takes the first known operand anywhere, swaps it into the pair, and rewrites it. It
        /// becomes the right operand set to the left's largest factor, or, if the left operand is
        /// prime, the left operand set to a multiple of the right. Returns false only when no
        /// operand is known.
        /// </summary>
        private bool FindFreeOperandtoChange(int index)
        {
            bool found = false;
            for (int i = 0; i < _operands.Count; i++)
            {
                if (_operands[i].IsKnown)
                {
                    float newResult = GetFactor(_operands[index].Value);
                    if (newResult != 1)
                    {
                        OperandNode temp = _operands[index + 1];
                        _operands[index + 1] = _operands[i];
                        _operands[i] = temp;
                        _operands[index + 1].Value = newResult;
                    }
                    else
                    {
                        OperandNode temp = _operands[index];
                        _operands[index] = _operands[i];
                        _operands[i] = temp;
                        _operands[index].Value = _operands[index + 1].Value * UnityEngine.Random.Range(1, 9);
                    }
                    found = true;
                    break;
                }
            }
            return found;
        }
        /// <summary>
        /// Handles the first divide among all but the last slot. A known divide becomes plus;
        /// otherwise a following known divide becomes plus; otherwise the table-change flags are
        /// set. After a conversion, the first strategy repairs the divides that remain.
        /// </summary>
        private void ApplyDivideOperationImprovementSecondStrategy()
        {
            bool found = false;
            for (int i = 0; i < _operationCount - 1; i++)
            {
                if (_operations[i].Value == operationDivideValue)
                {
                    if (_operations[i].IsKnown)
                    {
                        _operations[i].Value = operationPlusValue;
                        _operations[i].SetOperation(operationPlusValue);
                        found = true;
                    }
                    else if (_operations[i + 1].Value == operationDivideValue && _operations[i + 1].IsKnown)
                    {
                        _operations[i + 1].Value = operationPlusValue;
                        _operations[i + 1].SetOperation(operationPlusValue);
                        found = true;
                    }
                    else
                    {
                        _needChangeTable = true;
                        _divideOperationChange = true;
                    }
                    break;
                }
            }
            if (found)
            {
                DivideOperationImprovementFirstStrategy();
            }
            else
            {
                _needChangeTable = true;
                _divideOperationChange = true;
            }
        }
        /// <summary>
        /// Turns every known divide into plus and then applies the second strategy. When no divide
        /// is known, it rewrites all operands into a chain of multiples.
        /// </summary>
        private void ApplyDivideOperationImprovementThirdStrategy()
        {
            bool found = false;
            for (int i = 0; i < _operationCount; i++)
            {
                if (_operations[i].Value == operationDivideValue && _operations[i].IsKnown)
                {
                    _operations[i].Value = operationPlusValue;
                    _operations[i].SetOperation(operationPlusValue);
                    found = true;
                }
            }
            if (found)
            {
                ApplyDivideOperationImprovementSecondStrategy();
            }
            else
            {
                ModifyAllOperandsForDeleteOperation();
            }
        }
        /// <summary>
        /// Rewrites three operands, from index to index+2, so that each one derived here is the
        /// largest factor of the one before it, or a copy of it when that one is prime; e.g. 12
        /// leads to 6 and then 3. Which operands are rewritten depends on which of the first two
        /// are known.
        /// </summary>
        private void ModifyOperandsForDeleteOperation(int index)
        {
            if (!_operands[index].IsKnown)
            {
                float newOperandFactor = GetFactor(_operands[index].Value);
                if (newOperandFactor != 1)
                {
                    _operands[index + 1].Value = newOperandFactor;
                }
                else
                {
                    _operands[index + 1].Value = _operands[index].Value;
                }
                newOperandFactor = GetFactor(_operands[index + 1].Value);
                if (newOperandFactor != 1)
                {
                    _operands[index + 2].Value = newOperandFactor;
                }
                else
                {
                    _operands[index + 2].Value = _operands[index + 1].Value;
                }
            }
            else if (!_operands[index + 1].IsKnown)
            {
                float newOperandFactor = GetFactor(_operands[index + 1].Value);
                if (newOperandFactor != 1)
                {
                    _operands[index + 2].Value = newOperandFactor;
                }
                else
                {
                    _operands[index + 2].Value = _operands[index + 1].Value;
                }
                _operands[index].Value = _operands[index + 1].Value;
            }
            else
            {
                _operands[index + 1].Value = _operands[index + 2].Value;
                // Both leading operands are known here, so the left one becomes the right one
                // times 1 or 2.
                _operands[index].Value = _operands[index + 1].Value * UnityEngine.Random.Range(1, 3);
            }
        }
        /// <summary>
        /// Builds the operands from the end: the last is 1 or 2 and each earlier one is the next
        /// one times 1 or 2, e.g. 8, 4, 4, 2. Each left operand is then divisible by its right
        /// neighbour.
        /// </summary>
        private void ModifyAllOperandsForDeleteOperation()
        {
            _operands[_operands.Count - 1].Value = UnityEngine.Random.Range(1, 3);
            for (int i = _operands.Count - 2; i >= 0; i--)
            {
                _operands[i].Value = _operands[i + 1].Value * UnityEngine.Random.Range(1, 3);
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Filled by PrepareExerciseAndAnswerStrings during CheckExercise; it stays empty from the
        /// start of a level until the first check.
        /// </summary>
        public string ExerciseString
        {
            get { return _exerciseString; }
            set { _exerciseString = value; }
        }
        public string AnswerString
        {
            get { return _answerString; }
            set { _answerString = value; }
        }
        #endregion
    }
}

/*
 * Operator node of an expression that keeps an index in nodeValue and hands arithmetic and
 * priority to the operator at that index in a shared table of Add, Subtract, Multiply and Divide.
 * SetOperation maps the index onto the table. Perform and GetPriority therefore follow whatever
 * value the constructors, the symbol lookup or Generate last left there.
 */
using System;
using ObjectName;
namespace Expression {
	public class OperationNode : ExpressionNode {
		
		/// <summary>
		/// Static and shared by every node. An operator's position in this array is the index kept
		/// in nodeValue, and GetString uses that same index to pick its symbol from
		/// Constant.operationString.
		/// </summary>
		private static IOperator[] _operationArray = new IOperator[]{new Add(), new Subtract(), new Multiply(),
			new Divide()};
		private IOperator _operation;
		
		public OperationNode() : base (1, Constant.ExerciseNodeType.operation) {
			this.nodeValue = Constant.operationPlusValue;
			this.type = Constant.ExerciseNodeType.operation;
			this.isFree = true;
			_operation = _operationArray[Constant.operationPlusValue];
			SetOperation (this.nodeValue);	
		}
		
		public OperationNode(int valueSet) : base (1, Constant.ExerciseNodeType.operation) {
			this.nodeValue = valueSet;
			this.type = Constant.ExerciseNodeType.operation;
			this.isFree = true;
			_operation = _operationArray[Constant.operationPlusValue];
			SetOperation (this.nodeValue);	
		}

		public OperationNode(ExpressionNode copy) : base (1, Constant.ExerciseNodeType.operation) {
			this.type = copy.Type;
			this.nodeValue = copy.Value;
			this.isFree = copy.IsFree;
			this.isKnown = copy.IsKnown;
			SetOperation (this.nodeValue);	
		}
		
		/// <summary>
		/// Searches Constant.operationString for the symbol. When nothing matches, this constructor
		/// assigns neither a value nor an operator.
		/// </summary>
		public OperationNode(string valueSet) : base (1, Constant.ExerciseNodeType.operation) {
			this.type = Constant.ExerciseNodeType.operation;
			int i = 0;
			this.isFree = true;
			for(; i < Constant.operationString.Length; i++) {
				if (valueSet == Constant.operationString[i])
					break;
			}
			if (i != Constant.operationString.Length) {
				this.nodeValue = i;
				SetOperation (this.nodeValue);	
			}
		}
			
		~OperationNode() {

		}

		public override string GetString() {
			return Constant.operationString [(int)this.nodeValue];
		}

		public override void Generate() {
			// base.Generate picks a new nodeValue, so SetOperation has to run after it to keep the
			// operator in step.
			base.Generate ();
			SetOperation (this.nodeValue);
		}

		public override int GetPriority() {
			return _operation.GetPriority();
		}

		public bool SetOperation(float operation) {
			// On a negative value or one above Constant.maxOperationCount, it returns false and
			// keeps the current operator. An accepted float is truncated, so 2.7 selects index 2.
			if (operation >= 0 && operation <= Constant.maxOperationCount) {
				_operation = _operationArray[(int)operation];
				return true;
			}
			
			return false;
		}
		
		public float Perform(float operandLeft, float operandRight) {
			return _operation.Perform(operandLeft, operandRight);
		}

	}
}

/*
 * Addition operator: Perform returns the sum of both operands and GetPriority reports level-two
 * precedence.
 */
using ObjectName;
namespace Expression {
	public class Add : IOperator {
		public Add() {
		
		}

		public float Perform(float operandLeft, float operandRight) {
			return operandLeft + operandRight;
		}

		public int GetPriority() {
			return Constant.prorityLevelTwo;
		}
	}
}

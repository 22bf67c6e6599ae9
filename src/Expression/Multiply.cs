/*
 * Multiplication operator: Perform returns the product of both operands at the same level-three
 * priority Divide reports.
 */
using ObjectName;
namespace Expression {
	public class Multiply : IOperator {
		public Multiply() {
			
		}
		
		public float Perform(float operandLeft, float operandRight) {
			return operandLeft * operandRight;
		}

		public int GetPriority() {
			return Constant.prorityLevelThree;
		}
	}
}

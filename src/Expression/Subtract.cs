/*
 * Subtraction operator: Perform returns left minus right, at the same level-two priority Add
 * reports.
 */
using ObjectName;
namespace Expression {
	public class Subtract : IOperator {
		public Subtract() {
			
		}
		
		public float Perform(float operandLeft, float operandRight) {
			return operandLeft - operandRight;
		}

		public int GetPriority() {
			return Constant.prorityLevelTwo;
		}
	}
}

using ObjectName;
namespace Expression {
	public class Divide : IOperator {
		public Divide() {
			
		}
		
		public float Perform(float operandLeft, float operandRight) {
			if (operandRight != 0) {
				return operandLeft / operandRight;
			} else {
				//no error; Just ignore empty right operand due to easy|entertain level
				return 0;
			}
		}

		public int GetPriority() {
			return Constant.prorityLevelThree;
		}
	}
}

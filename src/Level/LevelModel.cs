using UnityEngine;
using Table;
using ObjectName;

namespace Level
{
	public class LevelModel
	{
		public int countOfOperationsInExercise; //кол-во неизвестных в выражении
		public int operandSelectCount; // randomize this number     кол. операнд в уравнениях
		public int operationSelectCount; // randomize this number   кол. операций в уравнениях
		public Range operandRange;
		public Range operationRange;

		public enum OperationTypesInLevels
		{
			plusMinus = 0,
			mulDiv,
			plusMinusMulDiv
		}

		/* type of range for first operand:
		 * number - 1-9
		 * double number - 10-99
		 */
		public int operandRangeType;

		// если true численное решение, если false - символьное
		public bool selectOperandOrOperation;

		//If player wins X times the level will go up, otherwise down
		public int minimumCountOfExercises;

		public int backgroundIndex;
		public int numberOfUnknowns;

		public LevelModel(
			int paramCountOfOperationsInExercise,// тип уравнения, одно или и т.д.
			int paramOperandSelectCount,
			int paramOperationSelectCount,
			Range paramOperandRange,
			Range paramOperationRange,
			int paramOperandRangeType = 0,
			bool paramSelectOperandOrOperation = false,
			int paramNumberOfUnknowns = 0,
			int paramMinimumCountOfExercises = Constant.minimumCountOfExercises,
			int paramBackgroundIndex = 0
			)
		{
			countOfOperationsInExercise = paramCountOfOperationsInExercise;
			operandSelectCount = paramOperandSelectCount;
			operationSelectCount = paramOperationSelectCount;
			operandRange = paramOperandRange;
			operationRange = paramOperationRange;
			operandRangeType = paramOperandRangeType;
			selectOperandOrOperation = paramSelectOperandOrOperation;

			numberOfUnknowns = paramNumberOfUnknowns;
			minimumCountOfExercises = paramMinimumCountOfExercises;
			backgroundIndex = paramBackgroundIndex;
		}

		public LevelModel()
		{
			countOfOperationsInExercise = 1;
			operandSelectCount = 2;
			operationSelectCount = 0;

			operandRange = new Range(1, 9);
			operationRange = new Range(0, 1);

			operandRangeType = Constant.operandRageBasicType;
			selectOperandOrOperation = false;
			
			minimumCountOfExercises = Constant.minimumCountOfExercises;
			
			backgroundIndex = 0;
			numberOfUnknowns = 0;
		}

		public OperationTypesInLevels GetOperationTypes()
		{
			OperationTypesInLevels type = OperationTypesInLevels.plusMinus;

			if (operationRange.MinValue == 0 && operationRange.MaxValue == 3)
			{
				type = OperationTypesInLevels.plusMinusMulDiv;
			}
			else if (operationRange.MinValue == 2 && operationRange.MaxValue == 3)
			{
				type = OperationTypesInLevels.mulDiv;
			}

			return type;
		}
	}
}

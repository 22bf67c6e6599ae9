/*
 * Turns a chosen mode and level number into a LevelModel and hands that preset to the exercise and
 * table models through Configure. Initialize must run first: it fetches both models from
 * GameController and builds the LevelConfiguration tables, while the constructor sets nothing.
 * SetLevel looks presets up by zero-based index, and SetSurvivalConfiguration builds one from bit
 * flags and a count of unknowns. Current and temporary complexity are tracked separately, so
 * SetTemporaryComplexity can change one without the other.
 */
using Exercise;
using GameControl;
using Level;
using ObjectName;
using Table;
using UnityEngine;
using UnityEngine.UI;

namespace Level
{
	public class LevelManager
	{
		public LevelManager()
		{

		}

		private static LevelManager _manager = null;

		public LevelConfiguration levelConnfiguration;
		private ExerciseModel _exerciseModel;
		private TableModel _tableModel;
		private LevelModel _levelConfigParam;
		private int _currentLevel = 1;
		//==========================================================
		private LevelComplexity _currentLevelComplexity = LevelComplexity.entertainment;
		private LevelComplexity _temporaryComplexity = LevelComplexity.entertainment;

		public void Initialize()
		{
			//получ. нужные параметры
			_exerciseModel = (ExerciseModel)GameController.GetInstance().exerciseController.GetModel();
			_tableModel = (TableModel)GameController.GetInstance().tableController.GetModel();
			levelConnfiguration = new LevelConfiguration();
			_levelConfigParam = new LevelModel();
		}

		//===LEVEL COMPLEXITY==========

		public bool SetLevel(LevelComplexity complexity, int levelNumber)
		{

			bool result = false;
			// Both complexities and the level number are stored before the index is checked. So
			// they change even when the call returns false.
			_currentLevelComplexity = complexity;
			_temporaryComplexity = complexity;
		   
			// Stored one-based: a levelNumber of 5 makes GetCurrentLevel return 6.
			_currentLevel = levelNumber + 1;

			//create conditions for ExerciseController
			switch (complexity)
			{
				case LevelComplexity.easy:
					if (levelNumber < Constant.numberOfEasyLevels)
					{
						_levelConfigParam = levelConnfiguration.easyLevels[levelNumber];
						result = true;
					}
					break;

				case LevelComplexity.normal:
					if (levelNumber < Constant.numberOfNormalLevels)
					{
						_levelConfigParam = levelConnfiguration.normalLevels[levelNumber];
						result = true;
					}
					break;

				case LevelComplexity.entertainment:
					if (levelNumber < Constant.numberOfEntertainmentLevels)
					{
						_levelConfigParam = levelConnfiguration.entertainmentlLevels[levelNumber];
						result = true;
					}
					break;

				case LevelComplexity.hard:
					if (levelNumber < Constant.numberOfHardLevels)
					{
						_levelConfigParam = levelConnfiguration.hardLevels[levelNumber];
						result = true;
					}
					break;
				default:
					break;
			}

			// When no case matched, the previous preset stays and neither model is reconfigured.
			// That covers survival mode and numbers at or past the mode's count.
			if (result)
			{
				_exerciseModel.Configure(_levelConfigParam, complexity);
				_tableModel.Configure(_levelConfigParam, complexity);
			}
			return result;
		}

		//получение текущего уровня
		public int GetCurrentLevel()
		{
			return _currentLevel;
		}

		public LevelComplexity GetCurrentLevelComplexity()
		{
			return _currentLevelComplexity;
		}

		public void SetTemporaryComplexity(LevelComplexity complexity)
		{
			_temporaryComplexity = complexity;
		}

		public LevelComplexity GetTemporaryComplexity()
		{
			return _temporaryComplexity;
		}

		public bool SetSurvivalConfiguration(int operandRange, int operationRange, int numberOfUnknowns)
		{
			int operandSelectCount;// number of symbols
			int operationSelectCount;

			bool selectOperandOrOperation = false;

			// One unknown gives one operand pick and one operation pick, with
			// selectOperandOrOperation true. Two unknowns give the same counts with the flag
			// false.
			if (numberOfUnknowns == 1)
			{
				selectOperandOrOperation = true;
				operationSelectCount = numberOfUnknowns;
				operandSelectCount = numberOfUnknowns;

			}
			else if (numberOfUnknowns == 2)
			{
				operandSelectCount = 1;
				operationSelectCount = 1;

			}
			else
			{
				// Unity's integer Random.Range excludes its maximum, so the split is 1 to n−1
				// operands and the rest operations. For n = 4, that is 1 to 3 operands and 3 to 1
				// operations.
				operandSelectCount = Random.Range(1, numberOfUnknowns);
				operationSelectCount = numberOfUnknowns - operandSelectCount;

			}

			Range paramOperationRange = new Range();
			int mask = 1;
			// For each i from 0 through Constant.maxOperationCount, a set bit i in operationRange
			// adds index i to the range. For example, 5 (binary 101) adds indices 0 and 2.
			for (int i = 0; i <= Constant.maxOperationCount; i++)
			{
				if ((operationRange & mask) != 0)
				{
				paramOperationRange.Add(i);
				}
				mask <<= 1;
			}

			//две цифры также включают в себя одну
			Range paramOperandRange = new Range(1, 9);  //1-9

			int operandRangeType = Constant.operandRageBasicType;
			// Bit value 4 wins over bit value 2: an operandRange of 6 selects the third type. When
			// neither bit is set, the basic type stays.
			if ((operandRange & 4) != 0)
				operandRangeType=Constant.operandRageThirdType;
			else if ((operandRange & 2) != 0)
				operandRangeType = Constant.operandRageSecondType;


			

			_levelConfigParam = new LevelModel();
			_levelConfigParam.countOfOperationsInExercise = numberOfUnknowns;
			_levelConfigParam.operandSelectCount = operandSelectCount;
			_levelConfigParam.operationSelectCount = operationSelectCount;
			_levelConfigParam.operandRange = paramOperandRange;
			_levelConfigParam.operationRange = paramOperationRange;
			_levelConfigParam.operandRangeType = operandRangeType;

			_levelConfigParam.selectOperandOrOperation = selectOperandOrOperation;
			_levelConfigParam.numberOfUnknowns = numberOfUnknowns;
			_levelConfigParam.minimumCountOfExercises = Constant.minimumNumberOfExercisesInSurvival;
			_levelConfigParam.backgroundIndex = 0;
			//===================================================

			_exerciseModel.Configure(_levelConfigParam, LevelComplexity.easy); //уровень сложности не важен
			_tableModel.Configure(_levelConfigParam, LevelComplexity.easy); //уровень сложности не важен

			// _temporaryComplexity is left unchanged here, unlike in SetLevel.
			_currentLevelComplexity = LevelComplexity.survival;
			_currentLevel = 0; //only 1 "level" in survival mode

			return true;
		}

		public LevelModel LevelConfigParam { get { return _levelConfigParam; } set { _levelConfigParam = value; } }
	}

}

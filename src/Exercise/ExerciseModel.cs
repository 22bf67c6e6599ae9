/*
 * Holds one round's settings, seeded with defaults by the constructor and overwritten from a
 * level's configuration by Configure, plus the exercise and prompter-pair lists that other code
 * fills and reads through the properties.
 */
namespace Exercise{
	public class ExerciseModel : Interfaces.IModel {
		private System.Collections.Generic.List<ExerciseNode> _arrayOfExerciseNodes;
		private System.Collections.Generic.List<Exercise.PrompterPair> _prompterPairs;
		private int _countOfOperations;
		private Table.Range _operationRange;
		private int _operandRangeType;
		private int _minimumNumberOfExercises;
		// Defines how many unknowns will be there in an exercise. 
		private int _numberOfUnknowns;
		private Level.LevelComplexity _levelComplexity;
		
		/// <summary>
		/// Until Configure runs, these defaults apply: three operations, operation range 0 to 1,
		/// operand range type 1 and no unknowns, while the minimum exercise count stays 0.
		/// </summary>
		public ExerciseModel(){
			_arrayOfExerciseNodes = new System.Collections.Generic.List<ExerciseNode>();
			_prompterPairs = new System.Collections.Generic.List<PrompterPair>();
			_operationRange = new Table.Range(0,1);
			_countOfOperations = 3;
			_operandRangeType = 1;
			_numberOfUnknowns = 0;
		}
		~ExerciseModel(){
		}


		/**
		*description: 	Configure the following data members.
		*				_countOfOperations, 
					_operationRange,
					_operandRangeType,
					_minimumNumberOfExercises
		*/
		public void Configure(Level.LevelModel levelConfigParam, Level.LevelComplexity complexity = Level.LevelComplexity.easy){
			_countOfOperations = levelConfigParam.countOfOperationsInExercise;
			_operationRange = levelConfigParam.operationRange;
			_operandRangeType = levelConfigParam.operandRangeType;
			_minimumNumberOfExercises = levelConfigParam.minimumCountOfExercises;
			// When selectOperandOrOperation is true, the level's numberOfUnknowns is used
			// directly; otherwise the count is the sum of the operand and operation select counts,
			// so 2 operands plus 1 operation gives 3.
			if (levelConfigParam.selectOperandOrOperation){
				_numberOfUnknowns = levelConfigParam.numberOfUnknowns;
			} else {
				_numberOfUnknowns = levelConfigParam.operandSelectCount + levelConfigParam.operationSelectCount;
			}
			// easy is stored when no complexity is passed.
			_levelComplexity = complexity;
		}
		#region Getters, Setters, and Accessons
		/// <summary>
		/// The getter returns the list itself, so callers that add or clear nodes change this
		/// model's state, and the setter stores the caller's list reference.
		/// </summary>
		public System.Collections.Generic.List<ExerciseNode> ExerciseNodes{
			get{
				return _arrayOfExerciseNodes;
			}
			set {
				_arrayOfExerciseNodes = value;
			}
		}
		/// <summary>
		/// Shared the same way as ExerciseNodes.
		/// </summary>
		public System.Collections.Generic.List<PrompterPair> PrompterPairs {
			get{
				return _prompterPairs;
			}
			set {
				_prompterPairs = value;
			}
		}

		public int CountOfOperations{
			get{return _countOfOperations;}
			set{_countOfOperations = value;}
		}

		public int NumberOfUnknowns{
			get{return _numberOfUnknowns;}
			set{_numberOfUnknowns = value;}
		}
		public Table.Range OperationRange{
			get {return _operationRange;}
			set {_operationRange = value;}
		}
		public int OperandRangeType{
			get {return _operandRangeType;}
			set {_operandRangeType = value;}
		}

		public int MinimumNumberOfExercises{
			get {return _minimumNumberOfExercises;}
			set {_minimumNumberOfExercises = value;}
		}
		public Level.LevelComplexity LevelComplexity {
			get {return _levelComplexity;}
			set {_levelComplexity = value;}
		}
		#endregion
	}
}

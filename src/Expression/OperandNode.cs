/*
 * Numeric leaf of an expression whose value Generate draws at random from its range type and level
 * complexity. The constructors set the value to 1, set it to a given value, or copy value, type,
 * flags, range and table source index from another node. Each constructor marks the node free and
 * starts at easy complexity.
 */
using System;
using ObjectName;
using UnityEngine;
namespace Expression {
	public class OperandNode : ExpressionNode {

		private Level.LevelComplexity _levelComplexity;

		public OperandNode() : base (1, Constant.ExerciseNodeType.operation) {
			this.nodeValue = 1;
			// The base constructor receives the operation type, so the type is overwritten here to
			// make this node an operand.
			this.type = Constant.ExerciseNodeType.operand;
			this.isFree = true;
			_levelComplexity = Level.LevelComplexity.easy;		
		}

		public OperandNode(float valueSet) : base (1, Constant.ExerciseNodeType.operation) {
			this.nodeValue = valueSet;
			this.type = Constant.ExerciseNodeType.operand;
			this.isFree = true;
			_levelComplexity = Level.LevelComplexity.easy;		
		}

		public OperandNode(ExpressionNode copy) : base (1, Constant.ExerciseNodeType.operation) {
			this.nodeValue = copy.Value;
			this.type = copy.Type;
			this.isFree = copy.IsFree;
			this.isKnown = copy.IsKnown;
			this.rangeTpye = copy.RangeTpye;
			_levelComplexity = Level.LevelComplexity.easy;
			this.tableSourceIndex = copy.TableSourceIndex;
		}

		public Level.LevelComplexity LevelComplexity
		{
			get { return _levelComplexity; }
			set { _levelComplexity = value; }
		}

		~OperandNode() {
			
		}

		public override void Generate() {
			if (Constant.RangeType.rangeType1to9 == this.rangeTpye) {
				if(_levelComplexity == Level.LevelComplexity.entertainment)
				{
					// Unity's integer Random.Range excludes its upper bound, so entertainment
					// draws 2..9 while other complexities draw 1..9.
					nodeValue = UnityEngine.Random.Range (2, 10);
				}
				else {
					nodeValue = UnityEngine.Random.Range (1, 10);
				}
				
			} else if(Constant.RangeType.rangeType1020 == this.rangeTpye) {
				// Draws 1..9 and then multiplies by ten, so the result is a multiple of ten from
				// 10 to 90.
				nodeValue = UnityEngine.Random.Range (1, 10);
				nodeValue = nodeValue * 10;
			}
			else {
				// Any other range type draws an integer from 10 to 99.
				nodeValue = UnityEngine.Random.Range (10, 100);
			}
			this.isFree = true;
		}
		
	}
}

/*
 * Builds fixed tables of LevelModel presets for four modes (easy, normal, hard, entertainment),
 * all in the constructor. LevelManager.SetLevel later picks one preset by zero-based index and
 * passes it to the exercise and table models. Each preset combines a number of operations, the two
 * select counts, the shared operand range 1 to 9, one of three operation-index ranges and an
 * operandRangeType of 0, 1 or 2. The easy, normal and hard arrays follow a regular block layout,
 * so an index can be worked out from the operation group, the operandRangeType and a shape.
 * Entertainment entries all share one shape.
 */
using UnityEngine;
using Table;
using ObjectName;

namespace Level
{
	/// <summary>
	/// The four arrays are public and are filled once when the object is built. LevelManager reads
	/// them straight by index, so any code that writes into them changes what every later lookup on
	/// this instance returns.
	/// </summary>
	public class LevelConfiguration
	{
		/// <summary>
		/// Operation indices 0 through 1. LevelModel.GetOperationTypes reports this span as
		/// plusMinus, because it matches neither the 0–3 check nor the 2–3 check.
		/// </summary>
		public Range operationRangePlusMinus = new Range (0, 1);

		/// <summary>
		/// Operation indices 2 through 3. GetOperationTypes reports this span as mulDiv.
		/// </summary>
		public Range operationRangeMultDivide = new Range (2, 3);

		/// <summary>
		/// The full span 0 through 3. GetOperationTypes tests for it first and reports
		/// plusMinusMulDiv.
		/// </summary>
		public Range operationRangePlusMinusMultiplyDivide = new Range (0, 3);

		/// <summary>
		/// Every preset built below passes this operand range. Presets vary the sixth constructor
		/// argument, operandRangeType, rather than the Range object.
		/// </summary>
		public Range operandRange1to9 = new Range (1, 9);

		public Range operandRange11to99 = new Range (11, 99);


		/// <summary>
		/// The size comes from Constant.numberOfEasyLevels, the same constant SetLevel uses as its
		/// bound. The constructor assigns indices 0 to 53: three operation groups of three blocks,
		/// each block holding six entries.
		/// </summary>
		public LevelModel[] easyLevels = new LevelModel[Constant.numberOfEasyLevels];

		/// <summary>
		/// Bounded by Constant.numberOfNormalLevels. The constructor assigns indices 0 to 53, using
		/// the same group and block layout as the easy array.
		/// </summary>
		public LevelModel[] normalLevels = new LevelModel[Constant.numberOfNormalLevels];

		/// <summary>
		/// Bounded by Constant.numberOfEntertainmentLevels. The constructor assigns indices 0 to
		/// 26; the field name is spelled this way, and SetLevel uses the same spelling.
		/// </summary>
		public LevelModel[] entertainmentlLevels = new LevelModel[Constant.numberOfEntertainmentLevels];

		/// <summary>
		/// Bounded by Constant.numberOfHardLevels. The constructor assigns indices 0 to 26, in
		/// blocks of three rather than six.
		/// </summary>
		public LevelModel[] hardLevels = new LevelModel[Constant.numberOfHardLevels];

		/// <summary>
		/// Fills the arrays in this order: easy, normal, hard, entertainment. The arguments are
		/// positional: countOfOperationsInExercise, operandSelectCount, operationSelectCount,
		/// operandRange, operationRange, operandRangeType, selectOperandOrOperation,
		/// numberOfUnknowns. The second level number in each block label equals the
		/// operandRangeType argument 0, 1 or 2.
		/// </summary>
		public LevelConfiguration ()
		{

			//easy levels complexity---------------------------------
			//level 1 -------------------- level 1
			easyLevels [0] = new LevelModel (1, 0, 1, operandRange1to9, operationRangePlusMinus);
			easyLevels [1] = new LevelModel (1, 1, 0, operandRange1to9, operationRangePlusMinus);
			// easyLevels[2] is the first entry that passes the optional arguments:
			// operandRangeType 0, selectOperandOrOperation true and numberOfUnknowns 1. The two
			// entries above it take the defaults, so their numberOfUnknowns is 0 and the flag is
			// false.
			easyLevels [2] = new LevelModel (1, 1, 1, operandRange1to9, operationRangePlusMinus, 0, true, 1);
			// The same three select pairs, (0,1), (1,0) and (1,1), repeat here with
			// countOfOperationsInExercise 2. So each block of six is the three pairs crossed with
			// counts 1 and 2.
			easyLevels [3] = new LevelModel (2, 0, 1, operandRange1to9, operationRangePlusMinus);
			easyLevels [4] = new LevelModel (2, 1, 0, operandRange1to9, operationRangePlusMinus);
			easyLevels [5] = new LevelModel (2, 1, 1, operandRange1to9, operationRangePlusMinus, 0, true, 1);
			//level 2 -------------------- level 2
			easyLevels [6] = new LevelModel (1, 0, 1, operandRange1to9, operationRangePlusMinus, 1, false, 1);
			// From this block on, every easy entry passes numberOfUnknowns 1 explicitly. Only the
			// (1,1) shapes set selectOperandOrOperation true.
			easyLevels [7] = new LevelModel (1, 1, 0, operandRange1to9, operationRangePlusMinus, 1, false, 1);
			easyLevels [8] = new LevelModel (1, 1, 1, operandRange1to9, operationRangePlusMinus, 1, true, 1);
			easyLevels [9] = new LevelModel (2, 0, 1, operandRange1to9, operationRangePlusMinus, 1, false, 1);
			easyLevels [10] = new LevelModel (2, 1, 0, operandRange1to9, operationRangePlusMinus, 1, false, 1);
			easyLevels [11] = new LevelModel (2, 1, 1, operandRange1to9, operationRangePlusMinus, 1, true, 1);
			//level 3 -------------------- level 3
			easyLevels [12] = new LevelModel (1, 0, 1, operandRange1to9, operationRangePlusMinus, 2, false, 1);
			// The third block of each group uses operandRangeType 2. Within the group, the three
			// blocks differ only in that argument.
			easyLevels [13] = new LevelModel (1, 1, 0, operandRange1to9, operationRangePlusMinus, 2, false, 1);
			easyLevels [14] = new LevelModel (1, 1, 1, operandRange1to9, operationRangePlusMinus, 2, true, 1);
			easyLevels [15] = new LevelModel (2, 0, 1, operandRange1to9, operationRangePlusMinus, 2, false, 1);
			easyLevels [16] = new LevelModel (2, 1, 0, operandRange1to9, operationRangePlusMinus, 2, false, 1);
			easyLevels [17] = new LevelModel (2, 1, 1, operandRange1to9, operationRangePlusMinus, 2, true, 1);
			//level 4 -------------------- level 1
			easyLevels [18] = new LevelModel (1, 0, 1, operandRange1to9, operationRangeMultDivide, 0, false, 1);
			// Second operation group: operationRangeMultDivide with the same operandRangeType and
			// flag pattern as indices 0 to 17. Unlike the first block above, this first block
			// passes numberOfUnknowns 1 explicitly.
			easyLevels [19] = new LevelModel (1, 1, 0, operandRange1to9, operationRangeMultDivide, 0, false, 1);
			easyLevels [20] = new LevelModel (1, 1, 1, operandRange1to9, operationRangeMultDivide, 0, true, 1);
			easyLevels [21] = new LevelModel (2, 0, 1, operandRange1to9, operationRangeMultDivide, 0, false, 1);
			easyLevels [22] = new LevelModel (2, 1, 0, operandRange1to9, operationRangeMultDivide, 0, false, 1);
			easyLevels [23] = new LevelModel (2, 1, 1, operandRange1to9, operationRangeMultDivide, 0, true, 1);
			//level 5 -------------------- level 2
			easyLevels [24] = new LevelModel (1, 0, 1, operandRange1to9, operationRangeMultDivide, 1, false, 1);
			easyLevels [25] = new LevelModel (1, 1, 0, operandRange1to9, operationRangeMultDivide, 1, false, 1);
			easyLevels [26] = new LevelModel (1, 1, 1, operandRange1to9, operationRangeMultDivide, 1, true, 1);
			easyLevels [27] = new LevelModel (2, 0, 1, operandRange1to9, operationRangeMultDivide, 1, false, 1);
			easyLevels [28] = new LevelModel (2, 1, 0, operandRange1to9, operationRangeMultDivide, 1, false, 1);
			easyLevels [29] = new LevelModel (2, 1, 1, operandRange1to9, operationRangeMultDivide, 1, true, 1);
			//level 6 -------------------- level 3
			easyLevels [30] = new LevelModel (1, 0, 1, operandRange1to9, operationRangeMultDivide, 2, false, 1);
			easyLevels [31] = new LevelModel (1, 1, 0, operandRange1to9, operationRangeMultDivide, 2, false, 1);
			easyLevels [32] = new LevelModel (1, 1, 1, operandRange1to9, operationRangeMultDivide, 2, true, 1);
			easyLevels [33] = new LevelModel (2, 0, 1, operandRange1to9, operationRangeMultDivide, 2, false, 1);
			easyLevels [34] = new LevelModel (2, 1, 0, operandRange1to9, operationRangeMultDivide, 2, false, 1);
			easyLevels [35] = new LevelModel (2, 1, 1, operandRange1to9, operationRangeMultDivide, 2, true, 1);
			//level 7 -------------------- level 1
			easyLevels [36] = new LevelModel (1, 0, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 0, false, 1);
			// Third group, operation indices 0 through 3, which GetOperationTypes reports as
			// plusMinusMulDiv.
			easyLevels [37] = new LevelModel (1, 1, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide, 0, false, 1);
			easyLevels [38] = new LevelModel (1, 1, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 0, true, 1);
			easyLevels [39] = new LevelModel (2, 0, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 0, false, 1);
			easyLevels [40] = new LevelModel (2, 1, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide, 0, false, 1);
			easyLevels [41] = new LevelModel (2, 1, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 0, true, 1);

			//level 8 -------------------- level 2
			easyLevels [42] = new LevelModel (1, 0, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1, false, 1);
			easyLevels [43] = new LevelModel (1, 1, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1, false, 1);
			// Easy index = 18 × group + 6 × operandRangeType + shape. For example, 44 = 36 + 6 +
			// 2: the all-operations group, type 1, and shape 2, which is count 1 with the pair
			// (1,1). That matches this entry.
			easyLevels [44] = new LevelModel (1, 1, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1, true, 1);
			easyLevels [45] = new LevelModel (2, 0, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1, false, 1);
			easyLevels [46] = new LevelModel (2, 1, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1, false, 1);
			easyLevels [47] = new LevelModel (2, 1, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1, true, 1);

			//level 9 -------------------- level 3
			easyLevels [48] = new LevelModel (1, 0, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2, false, 1);
			easyLevels [49] = new LevelModel (1, 1, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2, false, 1);
			easyLevels [50] = new LevelModel (1, 1, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2, true, 1);
			easyLevels [51] = new LevelModel (2, 0, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2, false, 1);
			easyLevels [52] = new LevelModel (2, 1, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2, false, 1);
			easyLevels [53] = new LevelModel (2, 1, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2, true, 1);

			//normal levels complexity---------------------------------
			//normal 1 -------------------- level 1
			normalLevels [0] = new LevelModel (2, 0, 2, operandRange1to9, operationRangePlusMinus);
			// Normal presets keep the easy layout (18 × group + 6 × type + shape) but use counts 2
			// and 3 with pairs (0,2), (2,0) and (1,1). They leave selectOperandOrOperation false
			// and numberOfUnknowns 0 by default.
			normalLevels [1] = new LevelModel (2, 2, 0, operandRange1to9, operationRangePlusMinus);
			normalLevels [2] = new LevelModel (2, 1, 1, operandRange1to9, operationRangePlusMinus);
			normalLevels [3] = new LevelModel (3, 0, 2, operandRange1to9, operationRangePlusMinus);
			normalLevels [4] = new LevelModel (3, 2, 0, operandRange1to9, operationRangePlusMinus);
			normalLevels [5] = new LevelModel (3, 1, 1, operandRange1to9, operationRangePlusMinus);

			//normal 2 -------------------- level 2
			normalLevels [6] = new LevelModel (2, 0, 2, operandRange1to9, operationRangePlusMinus, 1);
			// The single extra argument is operandRangeType, here 1. Every other optional argument
			// keeps its default.
			normalLevels [7] = new LevelModel (2, 2, 0, operandRange1to9, operationRangePlusMinus, 1);
			normalLevels [8] = new LevelModel (2, 1, 1, operandRange1to9, operationRangePlusMinus, 1);
			normalLevels [9] = new LevelModel (3, 0, 2, operandRange1to9, operationRangePlusMinus, 1);
			normalLevels [10] = new LevelModel (3, 2, 0, operandRange1to9, operationRangePlusMinus, 1);
			normalLevels [11] = new LevelModel (3, 1, 1, operandRange1to9, operationRangePlusMinus, 1);
			
			//normal 3 -------------------- level 3
			normalLevels [12] = new LevelModel (2, 0, 2, operandRange1to9, operationRangePlusMinus, 2);
			normalLevels [13] = new LevelModel (2, 2, 0, operandRange1to9, operationRangePlusMinus, 2);
			normalLevels [14] = new LevelModel (2, 1, 1, operandRange1to9, operationRangePlusMinus, 2);
			normalLevels [15] = new LevelModel (3, 0, 2, operandRange1to9, operationRangePlusMinus, 2);
			normalLevels [16] = new LevelModel (3, 2, 0, operandRange1to9, operationRangePlusMinus, 2);
			normalLevels [17] = new LevelModel (3, 1, 1, operandRange1to9, operationRangePlusMinus, 2);

			//normal 4 -------------------- level 1
			normalLevels [18] = new LevelModel (2, 0, 2, operandRange1to9, operationRangeMultDivide);
			// With no sixth argument, operandRangeType defaults to 0, matching the first block of
			// every group.
			normalLevels [19] = new LevelModel (2, 2, 0, operandRange1to9, operationRangeMultDivide);
			normalLevels [20] = new LevelModel (2, 1, 1, operandRange1to9, operationRangeMultDivide);
			normalLevels [21] = new LevelModel (3, 0, 2, operandRange1to9, operationRangeMultDivide);
			normalLevels [22] = new LevelModel (3, 2, 0, operandRange1to9, operationRangeMultDivide);
			normalLevels [23] = new LevelModel (3, 1, 1, operandRange1to9, operationRangeMultDivide);

			//normal 5 -------------------- level 2
			normalLevels [24] = new LevelModel (2, 0, 2, operandRange1to9, operationRangeMultDivide, 1 );
			normalLevels [25] = new LevelModel (2, 2, 0, operandRange1to9, operationRangeMultDivide, 1 );
			normalLevels [26] = new LevelModel (2, 1, 1, operandRange1to9, operationRangeMultDivide, 1 );
			normalLevels [27] = new LevelModel (3, 0, 2, operandRange1to9, operationRangeMultDivide, 1 );
			normalLevels [28] = new LevelModel (3, 2, 0, operandRange1to9, operationRangeMultDivide, 1 );
			normalLevels [29] = new LevelModel (3, 1, 1, operandRange1to9, operationRangeMultDivide, 1 );

			//normal 6 -------------------- level 3
			normalLevels [30] = new LevelModel (2, 0, 2, operandRange1to9, operationRangeMultDivide, 2 );
			normalLevels [31] = new LevelModel (2, 2, 0, operandRange1to9, operationRangeMultDivide, 2 );
			normalLevels [32] = new LevelModel (2, 1, 1, operandRange1to9, operationRangeMultDivide, 2 );
			normalLevels [33] = new LevelModel (3, 0, 2, operandRange1to9, operationRangeMultDivide, 2 );
			normalLevels [34] = new LevelModel (3, 2, 0, operandRange1to9, operationRangeMultDivide, 2 );
			normalLevels [35] = new LevelModel (3, 1, 1, operandRange1to9, operationRangeMultDivide, 2 );

			//normal 7 -------------------- level 1
			normalLevels [36] = new LevelModel (2, 0, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide);
			normalLevels [37] = new LevelModel (2, 2, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide);
			normalLevels [38] = new LevelModel (2, 1, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide);
			normalLevels [39] = new LevelModel (3, 0, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide);
			normalLevels [40] = new LevelModel (3, 2, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide);
			normalLevels [41] = new LevelModel (3, 1, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide);

			//normal 8 -------------------- level 2
			normalLevels [42] = new LevelModel (2, 0, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);
			normalLevels [43] = new LevelModel (2, 2, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);
			normalLevels [44] = new LevelModel (2, 1, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);
			normalLevels [45] = new LevelModel (3, 0, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);
			normalLevels [46] = new LevelModel (3, 2, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);
			normalLevels [47] = new LevelModel (3, 1, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);

			//normal 9 -------------------- level 3
			normalLevels [48] = new LevelModel (2, 0, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2);
			normalLevels [49] = new LevelModel (2, 2, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2);
			normalLevels [50] = new LevelModel (2, 1, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2);
			normalLevels [51] = new LevelModel (3, 0, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2);
			normalLevels [52] = new LevelModel (3, 2, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2);
			normalLevels [53] = new LevelModel (3, 1, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2);

			//hard levels complexity---------------------------------
			//hard 1 -------------------- level 1
			hardLevels [0] = new LevelModel (3, 0, 3, operandRange1to9, operationRangePlusMinus);
			// Hard presets always use count 3, with pairs (0,3), (3,0) and (2,1), in blocks of
			// three. Index = 9 × group + 3 × type + shape; for example, hardLevels[13] is group 1
			// (multiply/divide), type 1, shape (3,0).
			hardLevels [1] = new LevelModel (3, 3, 0, operandRange1to9, operationRangePlusMinus);
			hardLevels [2] = new LevelModel (3, 2, 1, operandRange1to9, operationRangePlusMinus);
			//hard 2 -------------------- level 2
			hardLevels [3] = new LevelModel (3, 0, 3, operandRange1to9, operationRangePlusMinus, 1);
			hardLevels [4] = new LevelModel (3, 3, 0, operandRange1to9, operationRangePlusMinus, 1);
			hardLevels [5] = new LevelModel (3, 2, 1, operandRange1to9, operationRangePlusMinus, 1);
			//hard 3 -------------------- level 3
			hardLevels [6] = new LevelModel (3, 0, 3, operandRange1to9, operationRangePlusMinus, 2);
			hardLevels [7] = new LevelModel (3, 3, 0, operandRange1to9, operationRangePlusMinus, 2);
			hardLevels [8] = new LevelModel (3, 2, 1, operandRange1to9, operationRangePlusMinus, 2);
			//hard 4 -------------------- level 1
			hardLevels [9] = new LevelModel (3, 0, 3, operandRange1to9, operationRangeMultDivide);
			// The multiply/divide group starts at 9, so hardLevels[9 + k] repeats hardLevels[k]
			// with only the operation range changed.
			hardLevels [10] = new LevelModel (3, 3, 0, operandRange1to9, operationRangeMultDivide);
			hardLevels [11] = new LevelModel (3, 2, 1, operandRange1to9, operationRangeMultDivide);
			//hard 5 -------------------- level 2
			hardLevels [12] = new LevelModel (3, 0, 3, operandRange1to9, operationRangeMultDivide, 1);
			hardLevels [13] = new LevelModel (3, 3, 0, operandRange1to9, operationRangeMultDivide, 1);
			hardLevels [14] = new LevelModel (3, 2, 1, operandRange1to9, operationRangeMultDivide, 1);
			//hard 6 -------------------- level 3
			hardLevels [15] = new LevelModel (3, 0, 3, operandRange1to9, operationRangeMultDivide, 2);
			hardLevels [16] = new LevelModel (3, 3, 0, operandRange1to9, operationRangeMultDivide, 2);
			hardLevels [17] = new LevelModel (3, 2, 1, operandRange1to9, operationRangeMultDivide, 2);
			//hard 7 -------------------- level 1
			hardLevels [18] = new LevelModel (3, 0, 3, operandRange1to9, operationRangePlusMinusMultiplyDivide);
			// The all-operations group occupies 18 to 26.
			hardLevels [19] = new LevelModel (3, 3, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide);
			hardLevels [20] = new LevelModel (3, 2, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide);
			//hard 8 -------------------- level 2
			hardLevels [21] = new LevelModel (3, 0, 3, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);
			hardLevels [22] = new LevelModel (3, 3, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);
			hardLevels [23] = new LevelModel (3, 2, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);
			//hard 9 -------------------- level 3
			hardLevels [24] = new LevelModel (3, 0, 3, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2);
			hardLevels [25] = new LevelModel (3, 3, 0, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2);
			hardLevels [26] = new LevelModel (3, 2, 1, operandRange1to9, operationRangePlusMinusMultiplyDivide, 2);
			//entertainment levels complexity---------------------------------
			//sets of 3  easyLevels for every operation
			//entertainment 1 ------------------- set 1 of 3  easyLevels operation +-
			entertainmentlLevels [0] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinus);//0
			// Every entertainment entry uses the same shape (2, 3, 2) and defaults after
			// operandRangeType. Entries differ only by operation range and by operandRangeType 0
			// or 1. The runs of equal entries have sizes 5, 3, 1, 5, 4, 4, 4 and 1, so here an
			// index cannot be computed from a block formula.
			entertainmentlLevels [1] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinus);
			entertainmentlLevels [2] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinus);
			entertainmentlLevels [3] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinus);//3
			entertainmentlLevels [4] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinus);
			//entertainment 2 ------------------- set 1 of 3  easyLevels operation +-
			entertainmentlLevels [5] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinus, 1);//5
			// Indices 5 to 7 keep plus/minus with operandRangeType 1.
			entertainmentlLevels [6] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinus, 1);
			entertainmentlLevels [7] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinus, 1);

			//entertainment 3 ------------------- set 1 of 3  easyLevels operation *
			entertainmentlLevels [8] = new LevelModel (2, 3, 2, operandRange1to9, operationRangeMultDivide, 1);//8
			//entertainment 4 ------------------- set 2 of 3  easyLevels operation *
			entertainmentlLevels [9] = new LevelModel (2, 3, 2, operandRange1to9, operationRangeMultDivide);//9
			// Indices 9 to 13 are multiply/divide with type 0. Index 8 above is the only
			// multiply/divide entry with type 1 before this run.
			entertainmentlLevels [10] = new LevelModel (2, 3, 2, operandRange1to9, operationRangeMultDivide);
			entertainmentlLevels [11] = new LevelModel (2, 3, 2, operandRange1to9, operationRangeMultDivide);
			entertainmentlLevels [12] = new LevelModel (2, 3, 2, operandRange1to9, operationRangeMultDivide);
			entertainmentlLevels [13] = new LevelModel (2, 3, 2, operandRange1to9, operationRangeMultDivide);
			//entertainment 5 ------------------- set 3 of 3  easyLevels operation *
			entertainmentlLevels [14] = new LevelModel (2, 3, 2, operandRange1to9, operationRangeMultDivide, 1);//14 
			// Indices 14 to 17 return to multiply/divide with type 1.
			entertainmentlLevels [15] = new LevelModel (2, 3, 2, operandRange1to9, operationRangeMultDivide, 1);
			entertainmentlLevels [16] = new LevelModel (2, 3, 2, operandRange1to9, operationRangeMultDivide, 1);
			entertainmentlLevels [17] = new LevelModel (2, 3, 2, operandRange1to9, operationRangeMultDivide, 1);

			//entertainment 6 ------------------- set 1 of 3  easyLevels operation +-*/
			entertainmentlLevels [18] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide);//18
			// Indices 18 to 21 use all four operations with type 0.
			entertainmentlLevels [19] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide);
			entertainmentlLevels [20] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide);
			entertainmentlLevels [21] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide);
			//entertainment 7 ------------------- set 2 of 3  easyLevels operation +-*/
			entertainmentlLevels [22] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);//22
			// Indices 22 to 26 use all four operations with type 1, including the single entry
			// labelled as the eighth set.
			entertainmentlLevels [23] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);
			entertainmentlLevels [24] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);
			entertainmentlLevels [25] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);
			//entertainment 8 ------------------- set 3 of 3  easyLevels operation +-*/
			entertainmentlLevels [26] = new LevelModel (2, 3, 2, operandRange1to9, operationRangePlusMinusMultiplyDivide, 1);//26

		}
	}

}

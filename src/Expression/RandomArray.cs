/*
 * Builds a list of distinct random integers from a Table.Range. Generate fills a list with offsets
 * 0 to range-1, shuffles it in place, and keeps the first requested count shifted by MinValue.
 * Each call clears and refills _randomArray and returns that same list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Expression
{	
	public class RandomArray
	{
		
		private Table.Range _numberRange;
		private int 		_generateCount;
		private List<int>	_randomArray;
		
		
		public List<int>	randomArray
		{
			get
			{
				return _randomArray;
			}
			set
			{
				_randomArray = value;
			}
			
		}
		
		public RandomArray (Table.Range numberRange , int generateCount)
		{
			_numberRange  = numberRange;
			_generateCount = generateCount;
			_randomArray = new List<int>();
		}
		
		private static void Swap<T> ( ref T leftValue , ref T rightValue )
		{
			T temp = leftValue;
			leftValue = rightValue;
			rightValue = temp;
		}
		
		public List<int> Generate ()
		{
			List<int> numberTemp = new List<int>();
			_randomArray.Clear();
			int range = _numberRange.GetRange();
			
			
			// If more numbers are requested than the range holds, the list stays empty.
			if ( _generateCount <= range)
			{
				var list = Enumerable.Range( 0, range ).ToArray();
				for ( var i = 0; i < list.Length; i++ )
				{
					numberTemp.Add( list[ i ] );
				}
				for ( var i = 0; i < list.Length; i++ )
				{
					// j is an offset from i, so i + j picks only among positions not yet fixed. A
					// j of 0 leaves the element in place. For example, with a range of 5 and i =
					// 3, j is 0 or 1 because the integer Random.Range excludes its maximum.
					var j = UnityEngine.Random.Range( 0, list.Length - i );
					if ( j != 0 )
					{
						var x = numberTemp[ i ];
						numberTemp[ i ] = numberTemp[ i + j ];
						numberTemp[ i + j ] = x;
					}
				}
				for ( var i = 0; i < _generateCount; i++ )
				{
					_randomArray.Add( numberTemp[ i ] + _numberRange.MinValue );
				}
	        }
			return _randomArray;
		}
	}
}

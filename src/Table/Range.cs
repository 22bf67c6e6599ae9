/*
 * Picks random integers either from an inclusive min–max interval or from a list of values added
 * one at a time, depending on which constructor built the object.
 */
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace Table
{
    public class Range
    {
        private int _minValue;
        private int _maxValue;
        /// <summary>
        /// True only for the interval constructor; Generate then draws from the bounds and ignores
        /// the list.
        /// </summary>
        private bool _rangeStandartType;
        private List<int> _valueArray;
        public Range(int minValue, int maxValue)
        {
            _minValue = minValue;
            _maxValue = maxValue;
            _rangeStandartType = true;
            _valueArray = new List<int>();
            // The list holds every value in the interval, so Range(2, 5) lists 2, 3, 4, 5; it
            // stays empty when min exceeds max.
            for (int i = _minValue; i <= _maxValue; i++)
            {
                _valueArray.Add(i);
            }
        }
        public Range()
        {
            _valueArray = new List<int>();
            _rangeStandartType = false;
        }
        public void Add(int value)
        {
            _valueArray.Add(value);
        }

        public int Generate()
        {
            int value = 0;
            if (_rangeStandartType)
            {
                // Unity's integer Random.Range excludes its upper bound, so the +1 makes _maxValue
                // reachable: Range(3, 5) yields 3, 4 or 5.
                value = Random.Range(_minValue, _maxValue + 1);
            }
            else
            {
                // A list-based range with no values returns 0.
                if (_valueArray.Count != 0)
                {
                    value = _valueArray[Random.Range(0, _valueArray.Count)];
                }
            }
            return value;
        }
        /// <summary>
        /// Changes only the bounds; the value list built by the constructor is left as it was.
        /// </summary>
        public void SetRange(int minValue = 0, int maxValue = 0)
        {
            _minValue = minValue;
            _maxValue = maxValue;
        }
        public List<int> GetValueList()
        {
            return _valueArray;
        }
        public int GetRange()
        {
            // Counts the values in the inclusive interval, so 3 to 5 gives 3.
            return _maxValue - _minValue + 1;
        }
        public int MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                _minValue = value;
            }
        }
        public int MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = value;
            }
        }
    }
}

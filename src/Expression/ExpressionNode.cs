/*
 * Stores one number of a generated exercise together with its kind, flags, range type and table
 * index, and can refill the number from an assigned Range. Generate depends on Range having been
 * set beforehand. Subclasses can override drawing, priority and text. Sorting by value goes
 * through the static comparer, which orders nodes from largest to smallest.
 */
using System;
using static ObjectName.Constant;
using Table;
using UnityEngine;

namespace Expression
{
    public class ExpressionNode : IComparable<ExpressionNode>
    {
        protected float nodeValue;
        protected Range range;
        protected ExerciseNodeType type;
        protected bool isKnown, isFree;
        protected RangeType rangeTpye;
        protected int tableSourceIndex;

        /// <summary>
        /// The defaults give a known, free node with value 1 and range type 1 to 9, while range
        /// stays null until it is assigned.
        /// </summary>
        public ExpressionNode(int valueSet = 1, ExerciseNodeType typeSet = ExerciseNodeType.operation)
        {
            nodeValue = valueSet;
            type = typeSet;
            isFree = true;
            isKnown = true;
            rangeTpye = RangeType.rangeType1to9;
        }

        /// <summary>
        /// Only the value, kind and both flags are copied, so range, range type and table index
        /// keep their defaults.
        /// </summary>
        public ExpressionNode(ExpressionNode copy)
        {
            nodeValue = copy.Value;
            type = copy.Type;
            isFree = copy.IsFree;
            isKnown = copy.IsKnown;
        }

        /// <summary>
        /// Swapping the arguments gives descending order: for values 3 and 7 it returns
        /// 7.CompareTo(3) = 1, which places 7 first.
        /// </summary>
        public static int CompareExpressionNode(ExpressionNode c1, ExpressionNode c2)
        {
            return c2.Value.CompareTo(c1.Value);
        }

        ~ExpressionNode()
        {
        }

        /// <summary>
        /// Range must be assigned first, or this throws NullReferenceException, and every new draw
        /// marks the node free again.
        /// </summary>
        public virtual void Generate()
        {
            nodeValue = range.Generate();
            isFree = true;
        }

        /// <summary>
        /// A plain value node has base priority -1, and overrides supply their own.
        /// </summary>
        public virtual int GetPriority()
        {
            return -1;
        }

        public virtual string GetString()
        {
            return nodeValue.ToString();
        }


        public float Value
        {
            get { return nodeValue; }
            set { nodeValue = value; }
        }

        public Range Range
        {
            get { return range; }
            set { range = value; }
        }

        public ExerciseNodeType Type
        {
            get { return type; }
            set { type = value; }
        }

        public bool IsFree
        {
            get { return isFree; }
            set { isFree = value; }
        }

        public bool IsKnown
        {
            get { return isKnown; }
            set { isKnown = value; }
        }

        public RangeType RangeTpye
        {
            get { return rangeTpye; }
            set { rangeTpye = value; }
        }

        public int TableSourceIndex
        {
            get { return tableSourceIndex; }
            set { tableSourceIndex = value; }
        }

        public int CompareTo(ExpressionNode other)
        {
            throw new NotSupportedException();
        }
    }
}

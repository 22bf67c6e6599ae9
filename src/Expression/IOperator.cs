/*
 * Contract for a binary operator: Perform combines two Single operands, and GetPriority returns
 * its precedence rank.
 */
using System;

namespace Expression
{
    public interface IOperator
    {
        Single Perform(Single operandLeft, Single operandRight);

        /// <summary>
        /// Give priority to opertaor
        /// </summary>
        /// <returns></returns>
        int GetPriority();
    }
}

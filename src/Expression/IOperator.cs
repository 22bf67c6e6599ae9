/*
 * Contract for a binary operator: Perform combines two float operands, and GetPriority returns
 * its precedence rank.
 */
namespace Expression
{
    public interface IOperator
    {
        float Perform(float operandLeft, float operandRight);

        /// <summary>
        /// Give priority to opertaor
        /// </summary>
        /// <returns></returns>
        int GetPriority();
    }
}

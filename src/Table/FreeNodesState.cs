/*
 * A value type holding three counters, for free nodes, operands and operations, exposed as
 * read-write properties. Each counter starts at zero unless given to the constructor, and Init
 * sets all three back to zero on an existing value. Because it is a struct, copies change
 * independently.
 */
using UnityEngine;
namespace Table
{
public struct FreeNodesState
    {
        int _freeNodesCount;
        int _freeOperandCount;
        int _freeOperationCount;

        public FreeNodesState(int freeNodesCount = 0, int freeOperandCount = 0, int freeOperationCount = 0)
        {
            _freeNodesCount = freeNodesCount;
            _freeOperandCount = freeOperandCount;
            _freeOperationCount = freeOperationCount;
        }

        public void Init()
        {
            _freeNodesCount = 0;
            _freeOperandCount = 0;
            _freeOperationCount = 0;
        }

        public int FreeNodesCount
        {
            get{return _freeNodesCount;}
            set {_freeNodesCount = value;}
        }

        public int FreeOperandCount
        {
            get{return _freeOperandCount;}
            set {_freeOperandCount = value;}
        }

        public int FreeOperationCount
        {
            get{return _freeOperationCount;}
            set {_freeOperationCount = value;}
        }
    }
}

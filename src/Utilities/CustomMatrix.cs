/*
 * Stores a grid as a list of row lists, read or replaced whole through one property.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utilities
{
    public class CustomMatrix<T>
    {
        private List<List<T>> _matrix = new List<List<T>>();

        ~CustomMatrix()
        {
        }

        public List<List<T>> Matrix
        {
            // Returns the live list, so callers' edits change this grid directly.
            get { return _matrix; }
            set { _matrix = value; }
        }
        
    }
}

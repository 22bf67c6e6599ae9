/*
 * Declares a class whose only member is an empty parameterless constructor.
 */
using UnityEngine;

using ObjectFactory;
using GameControl;
using ObjectName;

namespace Exercise {
  	public class ExerciseGenerator	{

		public ExerciseGenerator ()
		{
		}
	}
}

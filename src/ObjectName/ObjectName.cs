/*
 * Names of scene objects held as static strings. tableView and exerciseView repeat values from
 * Constant, and tableObject matches Constant.tableObjectName, the prefix TableView gives its
 * cloned pieces.
 */
using UnityEngine;

namespace ObjectName
{
	public class ObjectName
	{
        public static string gameView = "GameView";
        public static string tableView = "TableView";
        public static string exerciseView = "ExerciseView";
        public static string audioSourceName = "AudioSource";
        public static string answer = "Answer";
        public static string equalSign = "EqualSign";
        public static string tableObject = "TableObject";
        public static string admobAdvertisments = "AdmobAdvertisements";
        public static string unityAdvertisements = "UnityAdvertisements";

		public ObjectName ()
		{
		}
	}
}

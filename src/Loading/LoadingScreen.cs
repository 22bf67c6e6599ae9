using UnityEngine;
using UnityEngine.SceneManagement;

namespace Loading {
	public class LoadingScreen : MonoBehaviour {

		// Use this for initialization
		void Start () {
		}


	}
}

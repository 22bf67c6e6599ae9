/*
 * Unity component that passes view events and a repeating timer on to the GameController
 * singleton. Start turns off multi-touch, initializes the controller, and then schedules OnTimer
 * every second after a one-second delay. Most public handlers pass straight to the matching
 * controller method, while the wrong- and right-answer animation-finished handlers only log.
 * ReloadUnityAds replaces any scene object carrying the ads name with a fresh instance of the
 * assigned prefab.
 */
using UnityEngine;
using UnityEngine.Advertisements;
namespace GameControl {
	public class GameView : MonoBehaviour {
		public GameObject unityAdvertiseMent;
		/// <summary>
		/// Must stay equal to the name of the OnTimer method below, because InvokeRepeating finds
		/// the method by this string.
		/// </summary>
		private const string onTimerMethodName = "OnTimer";
		private const float repeatingInterval = 1.0f;
		
		public GameView() {
			
		}

		void Start() {
			Input.multiTouchEnabled = false;
			// Initialize does full setup on its first call and only restarts the level on later
			// calls. Reopening this scene therefore starts a new level without registering the
			// controllers again.
			GameController.GetInstance().Initialize();
			InvokeRepeating (onTimerMethodName, repeatingInterval, repeatingInterval);
		}
		
		public void OnTimer () {
			GameController.GetInstance().OnTimer();
		}
		
		public void OnPlay() {
			GameController.GetInstance().OnPlay();
		}
		
		
		public void OnAnswerApplied(bool checkOnly){
			GameController.GetInstance().OnAnswerApplied(checkOnly);
		}
		
		public void OnSelected(){
			GameController.GetInstance().OnSelected();
		}
		
		public void OnTableReady(){
			GameController.GetInstance().OnTableReady();
		}
		
		public void OnExerciseReady(){
			GameController.GetInstance().OnExerciseReady();
		}
		
		public void OnRightAnswer() {
			GameController.GetInstance().OnRightAnswer();
		}
		
		public void OnWrongAnswer() {
			GameController.GetInstance().OnWrongAnswer();
		}
		
		public void OnGameOver() {
			GameController.GetInstance().OnGameOver();
			Debug.Log ("OnGameOver");
		}
		
		public void OnExerciseAnimationFinished() {
			Debug.Log ("GameView OnExerciseAnimationFinished");
			GameController.GetInstance().ExerciseAnimationFinished();
		}
		
		public void OnWrongAnswerAnimationFinished() {
			Debug.Log ("GameView OnWrongAnswerAnimationFinished");
		}
		
		public void OnRightAnswerAnimationFinished() {
			Debug.Log ("GameView OnRightAnswerAnimationFinished");
		}
		
		public void OnExerciseIsDrawn() {
			Debug.Log ("GameView Exercise is drawn");
			GameController.GetInstance().ExerciseIsDrawn ();
		}

		public void OnDroppedOnTheEgg() {
			Debug.Log ("GameView OnDroppedOnTheEgg");
			GameController.GetInstance().DroppedOnTheEgg();
		}

		public void OnDroppedOnTheLeaf() {
			Debug.Log ("GameView OnDroppedOnTheLeaf");
			GameController.GetInstance().DroppedOnTheLeaf();
		}

		public void OnDragAnElement() {
			Debug.Log ("GameView OnDragAnElement");
			GameController.GetInstance().DraggedAnElement ();
		}

        public void ReloadUnityAds() {
            GameObject unityAds = GameObject.Find(ObjectName.ObjectName.unityAdvertisements);
            if (unityAds != null) {
                Destroy(unityAds);
            }
            // Instantiate names the copy with a "(Clone)" suffix, so the copy is renamed to let
            // the next reload find and destroy it by name.
            GameObject instantiatedPrefab = (GameObject)Instantiate(unityAdvertiseMent);
            instantiatedPrefab.name = ObjectName.ObjectName.unityAdvertisements;
        }
	
	}
}

using Audio;
using Exercise;
using Interfaces;
using Level;
using ObjectName;
using Profile;
using Prompter;
using Report;
using Table;
using System;
using UnityEngine;
namespace GameControl {
	public class GameController {
		public enum GameStates {loaded, started, paused, gameOver};
		private const int numberOfControllers = 4;
		private const int numberOfFactories = 2;
		private const int FullScreenAdShowInterval = 600;
		private const int survivalHintThreshold = 25;
		public ExerciseController exerciseController = new ExerciseController ();
		public TableController tableController = new TableController ();
		public AudioController audioController = new AudioController ();
		public ReportController reportController = new ReportController ();
		public LevelManager levelManager = new LevelManager ();
		public ProfileManager profileManager = new ProfileManager ();
		public PrompterManager prompterManager = new PrompterManager ();
		private IController[] _controllers = new IController[numberOfControllers];
		private int _currentNumberOfControllers = 0;
		private int _currentNumberOfFactory = 0;
		private int _score = 0;
		private int _fullScreenAdShowTimer =0;
		private GameStates _currentState;
		private bool _isInitialized = false;
		private bool _isInSurvival = false;
		private int _numberOfRightAnswersInSurvival = 0;
		private bool _isConnectedToInternet = false;
		private int _internetCycleCounter = 0;
		private bool _isUnityAdsInitialized = false;
		private GameController ()
		{
			
		}
		private static GameController _controller = null;
		public GameStates State {
			get {
				return _currentState;
			}
			set {
				if (GameStates.paused == value) {
					Time.timeScale = 0.0f;
				} else {
					Time.timeScale = 1.0f;
				}
					
				_currentState = value;
			}
				
		}
		
		public void RegisterNewController (IController controller) {
			_currentNumberOfControllers++;
			if (_currentNumberOfControllers >= _controllers.Length) {
				Array.Resize (ref _controllers, _currentNumberOfControllers);
			}
			
			_controllers [_currentNumberOfControllers-1] = controller;
			_controllers [_currentNumberOfControllers-1].OnInitialize ();
			
		}
		
		public void OnAnswerApplied(bool checkOnly) {
			#if UNITY_EDITOR
			Debug.Log ("On Answer is applied");
			#endif
			if (!checkOnly) {
				prompterManager.EnablePrompting (false);
			}
			exerciseController.OnAnswerApplied (checkOnly);
		}
		
		public void OnSelected() {
			#if UNITY_EDITOR
			Debug.Log ("On Selected was called");
			#endif
			exerciseController.SelectedNodes = tableController.SelectedNodes;
			exerciseController.GenerateNewExercise();
		}
		
		public void OnTableReady() {
			#if UNITY_EDITOR
			Debug.Log ("On Table Is Ready was called");
			#endif
			GameObject tableView = GameObject.Find(ObjectName.ObjectName.tableView);
			tableView.SendMessage("OnTableReady");
		}
		
		public void OnExerciseReady() {
			#if UNITY_EDITOR
			Debug.Log ("On Exercise Is Ready was called");
			#endif
			
			GameObject exerciseView = GameObject.Find(ObjectName.ObjectName.exerciseView);
			exerciseView.SendMessage("OnExerciseReady");
		}
		
		public void OnPlay(){
			#if UNITY_EDITOR
			Debug.Log ("OnPlay");
			#endif
			State = GameStates.started;
			for (int i=0; i < _controllers.Length; i++) {
				_controllers [i].OnPlay ();
			}
			_numberOfRightAnswersInSurvival = 0;
		}
		
		public void OnTimer() {
			#if UNITY_EDITOR
			Debug.Log ("OnTimer");
			#endif
			for (int i=0; i < _controllers.Length; i++) {
				_controllers [i].OnTimer();
			}
			prompterManager.OnTimer ();
			_fullScreenAdShowTimer++;
			if (_fullScreenAdShowTimer >= FullScreenAdShowInterval) {
				_fullScreenAdShowTimer = 0;
				
				#if UNITY_ANDROID
				GameObject admobAdv = GameObject.Find (ObjectName.ObjectName.admobAdvertisments);
				if (admobAdv != null) {
					admobAdv.SendMessage ("ShowInterstitial");
				}
				
				Debug.Log ("Full screen ad timeout");
				#endif
			}
			

		}
		
		public void OnRightAnswer() {
			#if UNITY_EDITOR
			Debug.Log ("On right answer");
			#endif
			prompterManager.EnablePrompting (false);
			GameObject exerciseView = GameObject.Find(ObjectName.ObjectName.exerciseView);
			exerciseView.SendMessage ("OnAnimateRightAnswer");
			for (int i=0; i < _controllers.Length; i++) {
				_controllers [i].OnRightAnswer ();
			}
			if(IsInSurvival ()) {
				_numberOfRightAnswersInSurvival++;
				if(_numberOfRightAnswersInSurvival >= survivalHintThreshold) {
					prompterManager.IncrementNumberOfHints();
					profileManager.SaveNumberOfHints(prompterManager.GetNumberOfHints());
					_numberOfRightAnswersInSurvival = 0;
					Menu.MenuNavigator.GetInstance().UpdateToolbar();
				}
			}
		}
		
		public void OnWrongAnswer() {
			#if UNITY_EDITOR
			Debug.Log ("On wrong answer");
			#endif
			prompterManager.EnablePrompting (false);
			GameObject exerciseView = GameObject.Find(ObjectName.ObjectName.exerciseView);
			exerciseView.SendMessage ("OnAnimateWrongAnswer");
			for (int i=0; i < _controllers.Length; i++) {
				_controllers [i].OnWrongAnswer ();
			}
		}
		
		public void OnNewExerciseGenerated() {
			#if UNITY_EDITOR
			Debug.Log ("On new exercise generated");
			#endif
			for (int i=0; i < _controllers.Length; i++) {
				_controllers [i].OnNewExerciseGenerated ();
			}
		}
		
		public void OnNewTableGenerated() {
			#if UNITY_EDITOR
			Debug.Log ("On new table generated");
			#endif
			for (int i=0; i < _controllers.Length; i++) {
				_controllers [i].OnNewTableGenerated ();
			}
		}
		
		public void ExerciseAnimationFinished() {
			#if UNITY_EDITOR
			Debug.Log ("GameController Exercise animation has finished");
			#endif
			audioController.OnExerciseIsReady ();
			prompterManager.EnablePrompting (true);
		}
		
		public void ExerciseIsDrawn() {
			#if UNITY_EDITOR
			Debug.Log ("GameController Exercise is drawn");
			#endif
			if (levelManager.GetCurrentLevelComplexity () == Level.LevelComplexity.entertainment) {
				ExerciseAnimationFinished ();
			}
			
		}
		
		public void DroppedOnTheEgg() {
			#if UNITY_EDITOR
			Debug.Log ("GameController DroppedOnTheEgg ");
			#endif
			audioController.OnDroppedOnTheEgg ();
			prompterManager.OnActivity ();
		}
		
		public void DroppedOnTheLeaf() {
			#if UNITY_EDITOR
			Debug.Log ("GameController DroppedOnTheLeaf");
			#endif
			audioController.OnDroppedOnTheLeaf ();
			prompterManager.OnActivity ();
		}
		
		public void DraggedAnElement() {
            audioController.OnDraggedAnElement();
		}
		
		public void OnGameOver() {
			#if UNITY_EDITOR
			Debug.Log ("GameController OnGameOver");
			#endif
			reportController.Summarize ();
			if (reportController.GetNumberOfStars () == 5 && !IsInSurvival ()) {
				prompterManager.IncrementNumberOfHints ();
			}
			profileManager.OnGameOver (reportController.GetNumberOfStars (), prompterManager.GetNumberOfHints ());
			Menu.MenuNavigator.GetInstance ().SwitchToMenu (Menu.MenuNavigator.MenuTypes.reportMenu);
		}
		
		public void Initialize() {
			if (_isInitialized) {
				OnStartNewLevel ();
				return;
			}
			levelManager.Initialize ();
			profileManager.Load ();
			#if UNITY_EDITOR
			Debug.Log ("Current Level : " + profileManager.GetCurrentLevelComplexity() + " Complexity. " +
			           profileManager.GetCurrentLevelNumber());
			#endif
			levelManager.SetLevel ((Level.LevelComplexity)profileManager.GetCurrentLevelComplexity(),profileManager.GetCurrentLevelNumber());
			prompterManager.SetNumberOfHints (profileManager.GetNumberOfHints ());
			RegisterNewController (audioController);
			RegisterNewController (reportController);
			RegisterNewController (exerciseController);
			RegisterNewController (tableController);
			_isInitialized = true;
		}
		
		public void OnStartNewLevel() {
			#if UNITY_EDITOR
			Debug.Log ("GameController OnStartNewLevel");
			#endif
			tableController.OnStartLevel ();
			exerciseController.OnStartLevel ();
			audioController.OnStartLevel ();
		}
		
		public void SetIsConnectedToInternet(bool isConnected) {
			 _isConnectedToInternet = isConnected;
		}
		
		public bool IsConnectedToInternet() {
			return _isConnectedToInternet;
		}
		
		public void SetIsUnityAdsInitialized(bool isUnityAdsInitialized) {
			_isUnityAdsInitialized = isUnityAdsInitialized;
		}
		
		public bool IsUnityAdsInitialized() {
			return _isUnityAdsInitialized;
		}
		
		public void IncrementInternetCounter() {
			_internetCycleCounter++;
		}
		
		public int GetInternetCounter() {
			return _internetCycleCounter;
		}
		
		public bool SetLevel(Level.LevelComplexity complexity, int levelNumber) {
			if (levelManager.SetLevel (complexity, levelNumber)) {
				_isInSurvival = false;
				profileManager.SaveCurrentLevel((int)complexity, levelNumber);
				return true;
			}
			return false;
		}
		
		public void SetSurvivalConfiguration(int operandRange, int operationRange, int numberOfUnknowns) {
			_isInSurvival = true;
			levelManager.SetSurvivalConfiguration (operandRange, operationRange, numberOfUnknowns);
			profileManager.SaveSurvivalConfiguration (operandRange, operationRange, numberOfUnknowns);
		}
		
		public bool IsInSurvival() {
			return _isInSurvival;
		}
		
		public static GameController GetInstance ()
		{
			if (_controller == null) {
				_controller = new GameController ();
			}
			return _controller;
		}
	
	}

}

/*
 * Unity component that builds the on-screen row of exercise objects from the exercise model and
 * animates them every frame. OnExerciseReady starts DrawNewExercise, which destroys the old row,
 * waits one second, calls Create, splits the new items into dropable and fixed lists, and messages
 * the game view. Update then drives the down-then-up intro movement (except in entertainment
 * mode), the right and wrong answer movements, and the fall of a dropped egg. When an answer
 * movement finishes, it calls OnExerciseReady again, which chains straight into the next exercise.
 * Most state, such as _exerciseList, _endItems, startTime and the stage flags, is shared across
 * these per-frame methods.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using ObjectFactory;
using GameControl;
using ObjectName;
using Level;
using Table;
using Items;

namespace Exercise {

	public class ExerciseView : MonoBehaviour {
		
		#region private members
		
		/// <summary>
		/// Number of horizontal slots. Create shifts the whole row right by (this minus the node
		/// count) slot widths, so the last node index always lands in slot 8.
		/// </summary>
		private const int _maxExerciseCount = 9;
		private ExerciseModel _model;
		/// <summary>
		/// Create appends one entry per operand or operation node, in node order, so entries line
		/// up by index with _endItems and _exerciseInitialPositions.
		/// </summary>
		private List<SimpleObject> _exerciseList = new List<SimpleObject> ();
		private List< SimpleObject > _dropableItems = new List<SimpleObject> ();
		private List< GameObject > _fixedItems = new List<GameObject> ();
		/// <summary>
		/// Spawn positions recorded by Create. OnInstantiateExerciseItems looks them up by a
		/// dropped item's iExersice, and OnObjectDropped indexes them by exercise-list position, so
		/// this list must be at least as long as the exercise list.
		/// </summary>
		private List<Vector3> _exerciseInitialPositions = new List<Vector3> ();
 
		private TableView _tableViewInstance = null;
		private DragAndDrop _dragandDropInstance = null;
		
		/// <summary>
		/// Durations in seconds. Each one divides the elapsed time to give the Lerp fraction for
		/// its animation.
		/// </summary>
		private float moveDownDuration = 6.0f;
		private float moveUpDuration = 3.0f;
		private float rightAnswerAnimationDuration = 4.0f;
		private float wrongAnswerAnimationDuration = 5.0f;
		private float eggAnimationDuration = 1.0f;
		
		/// <summary>
		/// Per-item targets of the intro movement: lower Y on the way down, panel Y on the way up,
		/// then lower Y again ready for the next exercise.
		/// </summary>
		private List<Vector3>	_endItems = new List<Vector3>();
		private MovingStages _movingStages;

		/// <summary>
		/// Shared by the intro and the answer movements; OnAnimateRightAnswer,
		/// OnAnimateWrongAnswer, DrawNewExercise and the intro's turn point all reset it.
		/// </summary>
		private float startTime;
		private float answerAnimationStartTime;
		private float startTimeEggAnimation;

		private float journeyLength;
		private List<float> _journeyList = new List<float> ();
		private float _journeyRightnswer;
		private float _journeyWrongAnswer;
		private float _journeyEgg;
		private Vector3 endPosition;

		private bool isRightAnswerAnimationStarted;
		private bool isWrongAnswerAnimationStarted;
		private bool isEggAnimationStarted;
		private bool isAnimateAllStarted;
		
		private GameObject _gameView;
		
		/// <summary>
		/// Default text colors captured in Awake, so Create can undo the green or red that the
		/// answer animations apply.
		/// </summary>
		private Color _equalSignColor = new Color();
		private Color _answerTextColor = new Color();
		
		// timer
		public float updateInterval = 1.0F;
		/// <summary>
		/// Real-time deadline after which Update re-enables drag and drop; it is set by
		/// OnAnimtationFinished.
		/// </summary>
		private float lastInterval;  // Last interval end time
		private float currentTime;  // end time

		private bool _startTimer = false;
		
		#endregion

		#region public members

		public GameObject ExersiceObject;

		/// <summary>
		/// Must be assigned before OnObjectDropped is called; OnObjectDropped, AnimateEgg and
		/// ChangeEggMaterial all read it.
		/// </summary>
		public SimpleObject _lastDroppetItem;

		public List<Vector3> ExerciseInitialPositions {
			get { return _exerciseInitialPositions;}
			set { _exerciseInitialPositions = value;}
		}

		public bool EggAnimationStarted {
			get { return isEggAnimationStarted;}
			set { isEggAnimationStarted = value;}
		}

		public bool AnimateAllStarted {
			get { return isAnimateAllStarted;}
			set { isAnimateAllStarted = value;}
		}

		/// <summary>
		/// Awake runs before Start and before any answer animation, so the colors read here are the
		/// scene's original ones. Both objects must exist, or the Find result is dereferenced as
		/// null.
		/// </summary>
		void Awake() {
			GameObject equalSignObject = GameObject.Find(ObjectName.ObjectName.equalSign);
			TextMesh textMesh = equalSignObject.GetComponentInChildren<TextMesh>();
			_equalSignColor = textMesh.color;
			
			GameObject answerObject = GameObject.Find(ObjectName.ObjectName.answer);
			textMesh = answerObject.GetComponentInChildren<TextMesh>();
			_answerTextColor = textMesh.color;
		}

		void LateUpdate() {
		}

		// Use this for initialization
		void Start () {
		
			// Each lookup is by name; a missing object simply leaves its field null.
			// OnInstantiateExerciseItems returns early when the table view is null.
			GameObject obj = GameObject.Find ("TableView");

			if (null != obj) {
				_tableViewInstance = obj.GetComponent<TableView>();
			}
	
			obj = GameObject.Find(ObjectName.ObjectName.gameView);
			
			if (null != obj) {
				_gameView = obj;
			}
			

			obj = GameObject.Find("ExersiceObject");
			
			if (null != obj) {
				_dragandDropInstance = obj.GetComponent<DragAndDrop>();
			}

			if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == LevelComplexity.entertainment) {
				isAnimateAllStarted = false;
			}
		}
		
		// Update is called once per frame
		void Update () {

			// Progress is computed as Time.time minus a start time, so time spent paused still
			// counts once updates resume.
			if (GameController.GetInstance().State == GameController.GameStates.paused) {
				return;
			}

			// After the intro ends, drag and drop stays disabled until real time passes
			// lastInterval, which is one second later with the default updateInterval.
			if (_startTimer) {
				currentTime = Time.realtimeSinceStartup;
				if (currentTime > lastInterval) {
					Globals.GetInstance().DragAndDropEnabled = true;
					_startTimer = false;
				}
			}

			// Entertainment mode has no intro movement and no egg fall; only the answer movements
			// run.
			if (GameController.GetInstance ().levelManager.GetCurrentLevelComplexity () == LevelComplexity.entertainment) {
				AnimateRightAnswer ();
				AnimateWrongAnswer ();
			} 

			else {
				AnimateAll ();
				AnimateRightAnswer ();
				AnimateWrongAnswer ();

				if (GameController.GetInstance ().State == GameController.GameStates.started && _exerciseList.Count > 0) {
					// The egg falls to Y = -8, the same value AnimateEgg hardcodes as its target.
					AnimateEgg (-8.0f);
				}
			}
		}
		
		public List< SimpleObject > ExerciseList {
			get {
				return _exerciseList;
			}
			set {
				_exerciseList = value;
			}
		}

		public List< SimpleObject > DropableItems {
			get {
				return _dropableItems;
			}
			set {
				_dropableItems = value;
			}
		}
		
		public List<GameObject> FixedItems {
			get {
				return _fixedItems;
			}
			set {
				_fixedItems = value;
			}
		}
		
		/// <summary>
		/// Starts the egg fall from the current Time.time, shows the broken-egg material on the
		/// dropped item, and moves that item 0.5 along -z; AnimateEgg adds the 0.5 back when the
		/// fall ends.
		/// </summary>
		public void OnObjectDropped() {
			
			startTimeEggAnimation = Time.time;
			isEggAnimationStarted = true;

			ChangeEggMaterial(ObjectName.ResourceName.brokenEgg);

			_lastDroppetItem.item.gameObject.transform.position = new  Vector3(_lastDroppetItem.item.gameObject.transform.position.x, 
			                                                                _lastDroppetItem.item.gameObject.transform.position.y, 
			                                                                _lastDroppetItem.item.gameObject.transform.position.z-0.5f);
			
			_journeyEgg = Vector3.Distance(_lastDroppetItem.item.gameObject.transform.position, new Vector3(_lastDroppetItem.item.gameObject.transform.position.x, -8.0f, _lastDroppetItem.item.gameObject.transform.position.z));

			// In entertainment mode each exercise object is put back at its spawn position, offset
			// by +0.5 in z.
			if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == LevelComplexity.entertainment) {
				for (int i=0; i < _exerciseList.Count; ++i) {
					_exerciseList[i].item.transform.position = new Vector3(_exerciseInitialPositions[i].x,  _exerciseInitialPositions[i].y, _exerciseInitialPositions[i].z + 0.5f);
				}
			}
		}
		
		/// <summary>
		/// Creates one non-dropable copy for each entry in Globals.DroppedItems. Each copy gets the
		/// position, child transform, text and material of the table cell that entry refers to.
		/// </summary>
		public void OnInstantiateExerciseItems() {

			if (null == _tableViewInstance) {
				return;
			}

			// In entertainment mode the previous row is destroyed and emptied first, so the list
			// ends up holding only the copies made below.
			if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == LevelComplexity.entertainment) {
				for (int i=0; i < _exerciseList.Count; ++i) {
					Destroy(_exerciseList[i].item.gameObject);
				}
				_exerciseList.RemoveAll(PredicateAll);
			}
			
			SimpleObject item, node;
			TextMesh textToDisplay;
			
			for (int i=0; i < Globals.GetInstance().DroppedItems.Count; ++i) {
				
				GameObject obj = Instantiate(ExersiceObject,
				                             new Vector3(_exerciseInitialPositions[Globals.GetInstance().DroppedItems[i].iExersice].x, 
				                             _exerciseInitialPositions[Globals.GetInstance().DroppedItems[i].iExersice].y,
				                             _exerciseInitialPositions[Globals.GetInstance().DroppedItems[i].iExersice].z),
				                             Quaternion.identity) as GameObject;

				// Row-major lookup: for example, with 5 columns, row 2 and column 3 give table
				// index 13.
				node =_tableViewInstance.TableList[Globals.GetInstance().DroppedItems[i].iTableItem * ObjectName.Constant.numberOfColumnsTable + Globals.GetInstance().DroppedItems[i].jTableItem];
				
				// This overwrites the spawn position passed to Instantiate, so the copy starts on
				// top of its table cell.
				obj.transform.position = node.item.transform.position;
				
				// GetChild(0) throws if either object has no child. The message is logged, and the
				// copy keeps the prefab's child transform.
				try {
					obj.transform.GetChild(0).localPosition = node.item.transform.GetChild(0).localPosition;
					obj.transform.GetChild(0).localScale = node.item.transform.GetChild(0).localScale;
				} catch (Exception ex) {
					Debug.Log (ex.Message);
				}

				if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == LevelComplexity.entertainment) {
					// These names are compared with DroppedItems names in the answer movements.
					// With 3 spawn positions and 2 dropped items, the copies are named
					// ExerciseObject3 and ExerciseObject4.
					obj.name = "ExerciseObject" + (_exerciseInitialPositions.Count + i);
				} else {
					obj.name = "ExerciseObject" + (_exerciseList.Count + i);
				}
				textToDisplay = obj.GetComponentInChildren<TextMesh> ();
				textToDisplay.text = node.itemNode.Value;

				MeshRenderer meshRenderer = obj.GetComponent<MeshRenderer>();
				meshRenderer.material = node.item.GetComponent<MeshRenderer>().material;

				item.item = obj;
				item.itemNode = node.itemNode;
				// Not dropable means the answer movements treat the copy as a placed object and
				// move it.
				item.dropable = false;
				item.dragable = false;
				item.birthAnimationType = ObjectName.Constant.ItemAnimationType.rotation;
				item.rightAnswerAnimationType = ObjectName.Constant.ItemAnimationType.rotation;
				item.wrongAnswerAnimationType = ObjectName.Constant.ItemAnimationType.rotation;
				item.aliveAnimationType = ObjectName.Constant.ItemAnimationType.rotation;
				item.underDropableObject = false;

				_exerciseList.Add(item);			
			}
		}
		
		/// <summary>
		/// Starts the right-answer rise: startTime restarts the Lerp clock, and the flag lets
		/// MoveItemToPositionRightAnswer move items on the following frames. The equal sign and the
		/// answer are enlarged and turned green.
		/// </summary>
		public void OnAnimateRightAnswer() {
			answerAnimationStartTime = Time.time;
			startTime = Time.time;
			
			isRightAnswerAnimationStarted = true;

			// In entertainment mode the selected answers are removed from the table and rebuilt as
			// exercise copies. The egg flag is cleared because AnimateRightAnswer does nothing
			// while an egg is falling.
			if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == LevelComplexity.entertainment) {
				_dragandDropInstance.SendMessage ("OnDeleteSelectedAnswersFromTable");
				OnInstantiateExerciseItems ();
				isEggAnimationStarted = false;
			}
			
			if (_exerciseList.Count > 0) {
				_journeyRightnswer = Vector3.Distance(_exerciseList[0].item.transform.position, new Vector3(_exerciseList[0].item.transform.position.x, ObjectName.Constant.exercisePanelUpperY, _exerciseList[0].item.transform.position.z));
			}
			
			GameObject equalsignObject = GameObject.Find(ObjectName.ObjectName.equalSign);
			
			TextMesh textToDisplay = equalsignObject.GetComponentInChildren<TextMesh>();
			textToDisplay.fontSize = 150;
			textToDisplay.color = Color.green;
			
			GameObject answerObject = GameObject.Find(ObjectName.ObjectName.answer);
			
			textToDisplay = answerObject.GetComponentInChildren<TextMesh>();
			textToDisplay.fontSize = 125;
			textToDisplay.color = Color.green;
		}
		
		/// <summary>
		/// Same sequence as OnAnimateRightAnswer, but items move down toward wrongAnswerY over 5
		/// seconds, and the equal sign is replaced by the not-equal text in red.
		/// </summary>
		public void OnAnimateWrongAnswer() {
			answerAnimationStartTime = Time.time;
			startTime = Time.time;

			isWrongAnswerAnimationStarted = true;

			if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == LevelComplexity.entertainment) {
				_dragandDropInstance.SendMessage ("OnDeleteSelectedAnswersFromTable");
				OnInstantiateExerciseItems ();
				isEggAnimationStarted = false;
			}
			
			if (_exerciseList.Count > 0) {
				_journeyWrongAnswer = Vector3.Distance(_exerciseList[0].item.transform.position, new Vector3(_exerciseList[0].item.transform.position.x, ObjectName.Constant.wrongAnswerY, _exerciseList[0].item.transform.position.z));
			}			
					
			GameObject equalSignObject = GameObject.Find(ObjectName.ObjectName.equalSign);
			
			TextMesh textToDisplay = equalSignObject.GetComponentInChildren<TextMesh>();
			textToDisplay.text = ObjectName.Constant.notEqualSign;
			textToDisplay.fontSize = 150;
			textToDisplay.color = Color.red;
			
			GameObject answerObject = GameObject.Find(ObjectName.ObjectName.answer);
			
			textToDisplay = answerObject.GetComponentInChildren<TextMesh>();
			textToDisplay.fontSize = 125;
			textToDisplay.color = Color.red;
		}
		
		/// <summary>
		/// Lays out a new row from the model's nodes. It does not clear _exerciseList itself;
		/// DrawNewExercise empties it first.
		/// </summary>
		private void Create(List< ExerciseNode > exersice) {

			SimpleObject item;
			TextMesh textToDisplay;

			// Outside entertainment mode, items spawn at the upper Y so the intro can move them
			// down. Entertainment mode places them at panel Y directly and enables drag and drop
			// at once, because no intro runs.
			float y = ObjectName.Constant.exercisePanelUpperY;

			// An always-true predicate, so this empties the list.
			_exerciseInitialPositions.RemoveAll(PredicateInitialPositions);
			_endItems.Clear();

			if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == LevelComplexity.entertainment) {
				y = ObjectName.Constant.exercisePanelY;
				Globals.GetInstance().DragAndDropEnabled = true;
			}

			// Only operand and operation nodes get objects. An answer node instead restyles the
			// existing equal-sign and answer texts.
			for (int i = 0; i < exersice.Count; ++i) {
				
				if (exersice[i].Type == ObjectName.Constant.ExerciseNodeType.operand || exersice[i].Type == ObjectName.Constant.ExerciseNodeType.operation) {
					// With slot width w plus gap g, 4 nodes and i = 1, x = 5(w+g) + exercisePanelX
					// + (w+g).
					GameObject obj = Instantiate(ExersiceObject,
					                             new Vector3(((_maxExerciseCount - exersice.Count) * (ExersiceObject.transform.lossyScale.x + ObjectName.Constant.horizontalGap)) + ObjectName.Constant.exercisePanelX + i * (ExersiceObject.transform.lossyScale.x + ObjectName.Constant.horizontalGap), y, 0.0f),
					                             Quaternion.identity) as GameObject;

					obj.name = "ExerciseObject" + i;

					_exerciseInitialPositions.Add(obj.transform.position);

					// Hidden nodes still get an object and a recorded position; they are only
					// deactivated.
					if (!exersice[i].IsShow) {
						obj.SetActive(false);
					}

					MeshRenderer meshRenderer = obj.GetComponent<MeshRenderer>();

					// Unknown nodes show a placeholder material and empty text, and become
					// dropable (see item.dropable below).
					if (!exersice[i].Isknown) {

						if (exersice[i].Type == ObjectName.Constant.ExerciseNodeType.operation) {
							Material material = Resources.Load(ObjectName.ResourceName.unknownOperation, typeof(Material)) as Material;
							meshRenderer.material = material;
						} else if (exersice[i].Type == ObjectName.Constant.ExerciseNodeType.operand) {
							Material material = Resources.Load(ObjectName.ResourceName.unknownOperand, typeof(Material)) as Material;
							meshRenderer.material = material;
						}

						textToDisplay = obj.GetComponentInChildren<TextMesh> ();
						textToDisplay.text = string.Empty;
					}  else {				
						
						textToDisplay = obj.GetComponentInChildren<TextMesh> ();
						textToDisplay.text = exersice[i].Value;

						// The integer overload excludes the maximum, so the index is 0 to 3; both
						// material arrays need at least four entries.
						int resourceIndex = UnityEngine.Random.Range(0, 4);

						if (exersice[i].Type == ObjectName.Constant.ExerciseNodeType.operation) {
							Material material = Resources.Load(ObjectName.ResourceName.birdSpearMaterials[resourceIndex], typeof(Material)) as Material;
							meshRenderer.material = material;
							AdjustOperationFont(obj, textToDisplay.text);
						} else if (exersice[i].Type == ObjectName.Constant.ExerciseNodeType.operand) {
							Material material = Resources.Load(ObjectName.ResourceName.birdMaterials[resourceIndex], typeof(Material)) as Material;
							meshRenderer.material = material;
						}
					}				
					
					item.item = obj;
					item.dropable = !exersice[i].Isknown;
					item.dragable = false;
					item.birthAnimationType = ObjectName.Constant.ItemAnimationType.rotation;
					item.rightAnswerAnimationType = ObjectName.Constant.ItemAnimationType.rotation;
					item.wrongAnswerAnimationType = ObjectName.Constant.ItemAnimationType.rotation;
					item.aliveAnimationType = ObjectName.Constant.ItemAnimationType.rotation;
					item.underDropableObject = false;
					item.itemNode = exersice[i];

					_exerciseList.Add(item);

					// Intro target: the same x and z, at the lower Y.
					_endItems.Add(new Vector3(_exerciseList[i].item.transform.position.x,  ObjectName.Constant.exercisePanelLowerY, _exerciseList[i].item.transform.position.z));

				} else if (exersice[i].Type == ObjectName.Constant.ExerciseNodeType.answer) {
					GameObject equalSignObject = GameObject.Find(ObjectName.ObjectName.equalSign);

					textToDisplay = equalSignObject.GetComponentInChildren<TextMesh>();
					// Restores the plain equal sign, size 100 and the Awake colors, undoing any
					// answer styling.
					textToDisplay.text = ObjectName.Constant.equalSign;
					textToDisplay.fontSize = 100;
					textToDisplay.color = _equalSignColor;

					GameObject answerOb = GameObject.Find(ObjectName.ObjectName.answer);

					textToDisplay = answerOb.GetComponentInChildren<TextMesh>();
					textToDisplay.fontSize = 100;
					textToDisplay.color = _answerTextColor;
					textToDisplay.text = exersice[i].Value;
				}
			}
			
			// Needs at least one operand or operation node; with none, index 0 throws.
			journeyLength = Vector3.Distance(_exerciseList[0].item.transform.position, endPosition);
		}

		/// <summary>
		/// Repositions and rescales the first child (the text) for the four operator symbols. Any
		/// other text keeps the prefab transform.
		/// </summary>
		private void AdjustOperationFont(GameObject item, string text) {
			Transform childObject = item.transform.GetChild (0);
			if (childObject != null) {
				switch (text) {
				case "+":
					childObject.localPosition = new Vector3 (0.0f, -0.1f, -35.0f);
					childObject.localScale = new Vector3 (0.03f, 0.025f, 100.0f);
					break;
					
				case "-":
					childObject.localPosition = new Vector3 (-0.03f, -0.03f, -35.0f);
					childObject.localScale = new Vector3 (0.05f, 0.025f, 100.0f);
					break;
					
				case "*":
					childObject.localPosition = new Vector3 (0.0f, -0.2f, -35.0f);
					childObject.localScale = new Vector3 (0.03f, 0.025f, 100.0f);
					break;
					
				case "/":
					childObject.localPosition = new Vector3 (0.0f, -0.1f, -35.0f);
					childObject.localScale = new Vector3 (0.03f, 0.02f, 100.0f);
					break;
				}
			}
		}		
		
		/// <summary>
		/// The flag is set at once, but the coroutine's real work starts only after its one-second
		/// wait.
		/// </summary>
		public void OnExerciseReady() {
			StartCoroutine(DrawNewExercise());
			isAnimateAllStarted = true;
		}

		/// <summary>
		/// Does nothing while an answer movement is flagged. The answer handlers clear their flag
		/// before calling OnExerciseReady, so chaining still works.
		/// </summary>
		IEnumerator DrawNewExercise() {

			if (!isRightAnswerAnimationStarted && !isWrongAnswerAnimationStarted) {

				// startTime is set before the wait, so the first intro frame already has about 1 s
				// elapsed, a Lerp fraction near 1/6.
				startTime = Time.time;
				_movingStages = MovingStages.moveDown;

				// Stays disabled until the intro finishes and the real-time timer in Update
				// expires.
				Globals.GetInstance().DragAndDropEnabled = false;
				
				for (int i=0; i < _exerciseList.Count; ++i) {
					Destroy(_exerciseList[i].item.gameObject);			
				}
				
				_exerciseList.RemoveAll(PredicateAll);
				
				yield return new WaitForSeconds(1);
				
				// The model is read after the wait, when the row is empty, so AnimateAll has
				// nothing to move in the meantime.
				_model = (ExerciseModel)GameController.GetInstance().exerciseController.GetModel();
				
				Create( _model.ExerciseNodes );
				
				MarkUpDropableItems();
				MarkUpFixedItems();
				
				GameObject gameView = GameObject.Find(ObjectName.ObjectName.gameView);
				
				// Tells the game view the new row and its dropable/fixed lists are ready.
				gameView.SendMessage( "OnExerciseIsDrawn" );
			}
		}
		
		/// <summary>
		/// These predicates always return true; passing them to RemoveAll empties a list.
		/// </summary>
		private static bool PredicateAll(SimpleObject item) {
			return true;
		}
		
		private static bool PredicateInitialPositions(Vector3 item) {
			return true;
		}

		private static bool PredicateItems(GameObject item) {
			return true;
		}
		
		private static bool PredicateDropableItems(SimpleObject item) {
			return true;
		}
		
		/// <summary>
		/// Dropable entries are the ones Create made from unknown nodes.
		/// </summary>
		private void MarkUpDropableItems() {
			_dropableItems.RemoveAll(PredicateDropableItems);
			
			for (int i=0; i < ExerciseList.Count; i++) {
				if (ExerciseList[i].dropable == true) {
					_dropableItems.Add(ExerciseList[i]);
				}
			}
		}
		
		/// <summary>
		/// Keeps the GameObjects of entries that are neither dropable nor dragable.
		/// </summary>
		private void MarkUpFixedItems() {
			
			_fixedItems.RemoveAll(PredicateItems);
			
			for (int i=0; i < ExerciseList.Count; i++) {
				if (ExerciseList[i].dropable == false) {					
					if (ExerciseList[i].dragable == false) {
						_fixedItems.Add(ExerciseList[i].item);
					}
				}
			}
		}
		
		/// <summary>
		/// Intro stages shared by every item. The first item to reach a turn point switches the
		/// stage for the whole row.
		/// </summary>
		enum MovingStages {
			moveDown, 
			moveUp,
			stopMoving
		}

		/// <summary>
		/// Each frame, Lerp runs from the current position with fraction elapsed/duration, so
		/// motion eases out. For example, 3 s into the 6 s descent, the item covers half its
		/// remaining gap that frame.
		/// </summary>
		private void MoveItem(SimpleObject item, int index) {

			if (_movingStages == MovingStages.stopMoving || _exerciseList.Count == 0) {
				return;
			}

			float distCovered;
			float fracJourney;

			if (_movingStages == MovingStages.moveDown) {
				distCovered = (Time.time - startTime);

				fracJourney = distCovered/moveDownDuration;

				item.item.transform.position = Vector3.Lerp(item.item.transform.position, _endItems[index], fracJourney);

				// The turn happens once the item is within 0.5 above the lower Y. Every target is
				// then moved to panel Y and the clock restarts, so later items in the same loop go
				// straight up.
				if ((item.item.transform.position.y - 0.5f) <= ObjectName.Constant.exercisePanelLowerY) {
					_movingStages = MovingStages.moveUp;

					for (int i=0; i < _exerciseList.Count; ++i) {
						_endItems[i] = new Vector3(_endItems[i].x, ObjectName.Constant.exercisePanelY, _endItems[i].z);
					}
					
					journeyLength = Vector3.Distance(item.item.transform.position, _endItems[index]);

					startTime = Time.time;
				}
			}

			if (_movingStages == MovingStages.moveUp) {
				distCovered = (Time.time - startTime);

				fracJourney = distCovered/moveUpDuration;

				item.item.transform.position = Vector3.Lerp(item.item.transform.position, _endItems[index], fracJourney);
				
				// Stops within 0.1 below the target. Targets are then reset to the lower Y at the
				// items' current x and z for the next exercise.
				if ((item.item.transform.position.y + 0.1f) >= _endItems[index].y) {
					_movingStages = MovingStages.stopMoving;
					
					for (int i=0; i < _exerciseList.Count; ++i) {
						_endItems[i] = new Vector3(_exerciseList[i].item.transform.position.x, ObjectName.Constant.exercisePanelLowerY, _exerciseList[i].item.transform.position.z);
					}
				}
			}

			// Runs only once per intro: after stopMoving, every later call returns at the
			// early-exit check.
			if (_movingStages == MovingStages.stopMoving) {
				OnAnimtationFinished();
			}			
		}
		
		/// <summary>
		/// Only runs while the game is started and the table has animated, and never during a
		/// right-answer movement.
		/// </summary>
		private void AnimateAll() {

			if (GameController.GetInstance().State == GameController.GameStates.started && Globals.GetInstance().TableAnimated && !isRightAnswerAnimationStarted) {

				for (int i=0; i < _exerciseList.Count; ++i) {
					MoveItem(_exerciseList[i], i);
				}
			}
		}
		
		/// <summary>
		/// Runs every started frame. The actual motion depends on isRightAnswerAnimationStarted
		/// inside the per-item method. Each item's target keeps its x and z at the upper Y.
		/// </summary>
		private void AnimateRightAnswer() {

			if (GameController.GetInstance().State == GameController.GameStates.started && _exerciseList.Count > 0 && !isEggAnimationStarted) {

				for (int i=0; i < _exerciseList.Count; ++i) {
					MoveItemToPositionRightAnswer(_exerciseList[i], new Vector3(_exerciseList[i].item.transform.position.x, ObjectName.Constant.exercisePanelUpperY, _exerciseList[i].item.transform.position.z));
				}
			}
		}
		
		private void AnimateWrongAnswer() {

			if (GameController.GetInstance().State == GameController.GameStates.started && _exerciseList.Count > 0 && !isEggAnimationStarted) {

				for (int i=0; i < _exerciseList.Count; ++i) {
					MoveItemToPositionWrongtAnswer(_exerciseList[i], new Vector3(_exerciseList[i].item.transform.position.x, ObjectName.Constant.wrongAnswerY, _exerciseList[i].item.transform.position.z));
				}
			}
		}
		
		/// <summary>
		/// Normally only non-dropable (known or copied) items rise. In entertainment mode all items
		/// rise, and any whose name matches a dropped item is reactivated.
		/// </summary>
		private void MoveItemToPositionRightAnswer(SimpleObject item, Vector3 position) {

			bool isItemDroppedObject = !item.dropable;

			if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == LevelComplexity.entertainment) {

				isItemDroppedObject = true;

				for (int i=0; i < Globals.GetInstance().DroppedItems.Count; ++i) {

					if (isRightAnswerAnimationStarted) {

						if (item.item.name == Globals.GetInstance ().DroppedItems [i].name) {
							item.item.SetActive(true);
						}
					}
				}
			}

			if (isRightAnswerAnimationStarted && isItemDroppedObject) {
				
				float distCovered = (Time.time - startTime);
				float fracJourney = distCovered/rightAnswerAnimationDuration;
				
				item.item.transform.position = Vector3.Lerp(item.item.transform.position, position, fracJourney);
				
				// The first item within 0.01 of the target ends the movement for all. Clearing the
				// flag stops the remaining items in this loop and lets DrawNewExercise proceed.
				if (item.item.transform.position.y >= (position.y - 0.01f)) {
					isRightAnswerAnimationStarted = false;
					OnExerciseReady();

					if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == LevelComplexity.entertainment) {
						isAnimateAllStarted = false;
					}

					_gameView.SendMessage( "OnRightAnswerAnimationFinished" );
				}
			}
		}
		
		/// <summary>
		/// Mirror of MoveItemToPositionRightAnswer, moving down toward wrongAnswerY over 5 seconds.
		/// </summary>
		private void MoveItemToPositionWrongtAnswer(SimpleObject item, Vector3 position) {

			bool isItemDroppedObject = !item.dropable;

			if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == LevelComplexity.entertainment) {

				isItemDroppedObject = true;

				for (int i=0; i < Globals.GetInstance().DroppedItems.Count; ++i) {

					if (isWrongAnswerAnimationStarted) {

						if (item.item.name == Globals.GetInstance ().DroppedItems [i].name) {
							item.item.SetActive(true);
						}
					}
				}
			}

			if (isWrongAnswerAnimationStarted && isItemDroppedObject) {
				
				float distCovered = (Time.time - startTime);
				float fracJourney = distCovered/wrongAnswerAnimationDuration;

				item.item.transform.position = Vector3.Lerp(item.item.transform.position, position, fracJourney);

				// Finishes once the item is within 0.01 above the target.
				if (item.item.transform.position.y <= (position.y + 0.01f)) {
					isWrongAnswerAnimationStarted = false;
					OnExerciseReady();

					if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == LevelComplexity.entertainment) {
						isAnimateAllStarted = false;
					}

					_gameView.SendMessage( "OnWrongAnswerAnimationFinished" );
				}
			}
		}

		/// <summary>
		/// Drops the last dropped item toward Y = -8 over 1 second. On arrival it moves the item
		/// back to panel Y with z restored, gives it the unknown-operand material, and hides it.
		/// </summary>
		private void AnimateEgg(float positionY) {

			// A Unity object converts to false when it is null or destroyed, so a destroyed item
			// stops the animation here.
			if (isEggAnimationStarted && _lastDroppetItem.item.gameObject) {
				
				float distCovered = (Time.time - startTimeEggAnimation);
				float fracJourney = distCovered/eggAnimationDuration;
				
				_lastDroppetItem.item.gameObject.transform.position = Vector3.Lerp(_lastDroppetItem.item.gameObject.transform.position, new Vector3(_lastDroppetItem.item.gameObject.transform.position.x, -8.0f, _lastDroppetItem.item.gameObject.transform.position.z), fracJourney);

				if (_lastDroppetItem.item.gameObject.transform.position.y <= (positionY + 0.01f)) {
					_lastDroppetItem.item.gameObject.transform.position = new  Vector3(_lastDroppetItem.item.gameObject.transform.position.x, ObjectName.Constant.exercisePanelY, _lastDroppetItem.item.gameObject.transform.position.z + 0.5f);

					isEggAnimationStarted = false;

					ChangeEggMaterial(ObjectName.ResourceName.unknownOperand);

					_lastDroppetItem.item.gameObject.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// Ends the intro: clears the drag suspension and arms the real-time timer that re-enables
		/// drag and drop, since real time ignores the time scale.
		/// </summary>
		private void OnAnimtationFinished() {
			isAnimateAllStarted = false;

			Globals.GetInstance().DragAndDropSuspended = false;

			lastInterval = Time.realtimeSinceStartup + updateInterval;
			_startTimer = true;

			_gameView.SendMessage( "OnExerciseAnimationFinished" );
		}

		/// <summary>
		/// Only operand items change material; operation items keep theirs.
		/// </summary>
		private void ChangeEggMaterial (string material) {
			
			if (_lastDroppetItem.itemNode.Type == ObjectName.Constant.ExerciseNodeType.operand) {
				MeshRenderer meshRenderer = _lastDroppetItem.item.GetComponent<MeshRenderer>();
				Material mat = Resources.Load(material, typeof(Material)) as Material;
				meshRenderer.material = mat;
			}
		}

		#endregion
		
	}
}

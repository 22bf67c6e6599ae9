/*
 * Plays a hint on the board in two phases. OnStartHint first undoes the player's moves: it walks
 * Globals' dropped items from last to first and slides each table item back to its start position
 * frame by frame, while the matching exercise item is reset. It then clears drop flags and walks
 * the exercise model's prompter pairs, sliding each source table item onto its destination
 * exercise item and replaying the drag-and-drop messages. Player drag-and-drop stays suspended
 * through both phases. Update drives all movement and idles while the game is paused.
 */
using UnityEngine;
using Items;
using Exercise;
using Table;
using Prompter;
using GameControl;
using ObjectFactory;
using ObjectName;

public class PrompterView : MonoBehaviour 
{
    /// <summary>
    /// Seconds used as the interpolation divisors for moving items back and for moving them onto
    /// exercises.
    /// </summary>
    private const float _moveBackDuration = 2f;
	private const float _moveUpDuration = 4f; 

	/// <summary>
	/// True while the forward prompting sequence runs; MoveItem does nothing without it.
	/// </summary>
	private bool _isEqualPressed;
	private float _startTime;
	private float moveZ = 1.5f;
    /// <summary>
    /// Snap distance: once an item is within 0.2 units of its target, it is placed exactly and the
    /// next step begins.
    /// </summary>
    private float _minDistance = 0.2f;
	private float _movingBackStartTime;

	private float _distance;
	private float _movingBackDistance;

	private GameObject tableItem;
	private GameObject exerciseItem;
    private GameObject _movingBackObject;
    private GameObject _initialTableObject;
    private DragAndDrop _dragandDropInstance;

	private ExerciseModel _exerciseModel;
	private int _index;
	private ExerciseView _exerciseViewInstance;
	private TableView _tableViewInstance;
    private bool _moveBackEnabled;
    private int _moveBackIndex;

	// Use this for initialization
	void Start () 
	{
		GameObject exerciseObject = GameObject.Find("ExersiceObject");
		if(null != exerciseObject)
		{
		    _dragandDropInstance = exerciseObject.GetComponent<DragAndDrop>();
		}

		// The exercise controller's model is cast to ExerciseModel; its prompter pairs give the
		// source and destination of each hinted move.
		_exerciseModel = (ExerciseModel)GameController.GetInstance().exerciseController.GetModel();

		GameObject exerciseView = GameObject.Find("ExerciseView");
		if(null != exerciseView)
		{
		    _exerciseViewInstance = exerciseView.GetComponent<ExerciseView>();
		}

		GameObject tableView = GameObject.Find("TableView");
		if(null != tableView)
		{
		    _tableViewInstance = tableView.GetComponent<TableView>();
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(GameController.GameStates.paused == GameController.GetInstance().State)
		{
			return;
		}

		// Both targets must be set, which happens in DoPromptingIteration. Outside entertainment
		// levels, while the exercise view's egg animation runs, the start time is pushed forward
		// each frame so the slide begins fresh when the animation ends.
		if (tableItem && exerciseItem)
		{
            if(Level.LevelComplexity.entertainment == GameController.GetInstance().levelManager.GetCurrentLevelComplexity())
            {
                MoveItem(tableItem, exerciseItem);
            }
            else if(!_exerciseViewInstance.EggAnimationStarted)
            {
                MoveItem(tableItem, exerciseItem);
            }
            else 
            {
                _startTime = Time.time;
            }
		}

        // Runs every unpaused frame but acts only while a move-back is enabled.
        MoveBackDroppetItems();
	}

	void OnMouseDown()
	{

	}

    public void OnStartHint()
	{
        // A hint already in progress, in either phase, is not restarted.
        if(_isEqualPressed || _moveBackEnabled)
		{
			return;
		}

        _startTime = Time.time;
        InitilizeMovingBack();
    }

    /// <summary>
    /// Each frame lerps from the current position toward the target by (time since start)/4.
    /// Because the start point moves too, the item closes in fast: at 1 second a quarter of the
    /// remaining gap is covered in that frame, and from 4 seconds the fraction reaches 1 and it
    /// lands. Within 0.2 units it snaps, replays the in-progress and finished drag messages, and
    /// moves on to the next pair. After the last pair, prompting ends and drag-and-drop resumes.
    /// </summary>
    private void MoveItem(GameObject tableItem, GameObject exerciseItem)
    {
		if (_isEqualPressed)
		{
		    if(Vector3.Distance(tableItem.transform.position, exerciseItem.transform.position) > _minDistance)
			{
				_distance = Vector3.Distance(tableItem.transform.position, exerciseItem.transform.position);
				float timeDiff = Time.time - _startTime;
			    float timeFrac = timeDiff / _moveUpDuration;
			    tableItem.transform.position = Vector3.Lerp(tableItem.transform.position, exerciseItem.transform.position, timeFrac);			
		    }
		    else if (_index < _exerciseModel.PrompterPairs.Count)  
		    {
                tableItem.transform.position = exerciseItem.transform.position;
                _dragandDropInstance.SendMessage("OnDragandDropInProgress",tableItem);
                _dragandDropInstance.SendMessage("OnDragandDropFinished", tableItem);
				_index ++;
                DoPromptingIteration(_index);

				if(_index >= _exerciseModel.PrompterPairs.Count)
			    {
			        _isEqualPressed = false;
			        Globals.GetInstance().DragAndDropSuspended = false;
			    }
		    }
		}
    }

    /// <summary>
    /// Table and exercise objects are found by name from the pair's indexes. If the exercise object
    /// is not found, the exercise view's entry at the same position is used. An index at or beyond
    /// the pair count does nothing.
    /// </summary>
    private void DoPromptingIteration(int index)
    {
		if(_exerciseModel.PrompterPairs.Count > 0 && index < _exerciseModel.PrompterPairs.Count)
		{
			_isEqualPressed = true;
		    _startTime = Time.time;

		    tableItem = GameObject.Find("TableObject" + _exerciseModel.PrompterPairs[index].SourceIndex);
		    exerciseItem = GameObject.Find("ExerciseObject" + _exerciseModel.PrompterPairs[index].DestinationIndex);
            if(null == exerciseItem && index < _exerciseViewInstance.ExerciseList.Count && index >= 0)
		    {
		        exerciseItem = _exerciseViewInstance.ExerciseList[index].item.gameObject;
		    }
            
            if(tableItem)
            {
                Vector3 move = tableItem.transform.position;
				move.z -= moveZ;
				tableItem.transform.position = move;

                // Player drag-and-drop stays suspended from here until MoveItem places the last
                // pair.
                Globals.GetInstance().DragAndDropSuspended = true;
                _dragandDropInstance.SendMessage("OnResetDragAndDrop");
                _dragandDropInstance.SendMessage("OnDragandDropStarted", tableItem);
            }
		}
	}

    /// <summary>
    /// Uses the same lerp as MoveItem, over 2 seconds. When an item arrives within 0.2 units, its
    /// exercise item's position is restored, the drag-and-drop component is told it moved back, and
    /// the index steps down. Below 0, the forward phase begins; otherwise the next earlier dropped
    /// item is set up.
    /// </summary>
    private void MoveBackDroppetItems()
    {
        if(_moveBackEnabled && Globals.GetInstance().DroppedItems.Count > 0 && _movingBackObject && _initialTableObject)
        {
            if(Vector3.Distance(_movingBackObject.transform.position, _initialTableObject.transform.position) > _minDistance)
			{
                _movingBackDistance = Vector3.Distance(_movingBackObject.transform.position, _initialTableObject.transform.position);
				float timeDiff = Time.time - _movingBackStartTime;
			    float timeFrac = timeDiff / _moveBackDuration;
                _movingBackObject.transform.position = Vector3.Lerp(_movingBackObject.transform.position, _initialTableObject.transform.position, timeFrac);			
            }
            else
            {
                RestoreExerciseItemPosition();
                _dragandDropInstance.SendMessage("OnMoveBackTableItem", _movingBackObject);
                _moveBackIndex--;
                if(_moveBackIndex < 0)
                {
                    OnFinishedMovingBack();
                }
                else
                {
                    InitializeMovingBackObjects();
                }
            }
        }
    }
    
    /// <summary>
    /// With nothing dropped, goes straight to the forward phase. Otherwise it starts at the last
    /// dropped item, so moves are undone in reverse order, with drag-and-drop suspended.
    /// </summary>
    private void InitilizeMovingBack()
    {
        // indexes goes from 0 to count -1 both treated as inclusive
        if(Globals.GetInstance().DroppedItems.Count == 0)
        {
            OnFinishedMovingBack();
            return;
        }

        _moveBackIndex = Globals.GetInstance().DroppedItems.Count - 1;
        _moveBackEnabled = true;
        _movingBackStartTime = Time.time;
        Globals.GetInstance().DragAndDropSuspended = true;
        InitializeMovingBackObjects();
    }

    /// <summary>
    /// An index outside the dropped list re-enables drag-and-drop and sets up nothing.
    /// </summary>
    private void InitializeMovingBackObjects()
    {
        if(_moveBackIndex < 0 || _moveBackIndex >= Globals.GetInstance().DroppedItems.Count)
        {
            Globals.GetInstance().DragAndDropSuspended = false;
            return;
        }

        DroppedObject droppedObject = Globals.GetInstance().DroppedItems[_moveBackIndex];
        _movingBackStartTime = Time.time;

        if(Level.LevelComplexity.entertainment != GameController.GetInstance().levelManager.GetCurrentLevelComplexity()
            && _exerciseViewInstance.ExerciseList.Count > 0)
        {
            // Outside entertainment levels, the exercise item named by the dropped object is shown
            // again; an unmatched name resolves to index 0.
            _exerciseViewInstance.ExerciseList[GetExerciseIndexByName(droppedObject.name)].item.gameObject.SetActive(true);
        }

        // Table lists are flat and row-major: with n columns, row i column j is entry i*n + j, so
        // row 2 column 1 is 2n+1. The item travels to the start-position object stored at the same
        // entry.
        _movingBackObject = _tableViewInstance.TableList[droppedObject.iTableItem * Constant.numberOfColumnsTable + droppedObject.jTableItem].item.gameObject;
        Vector3 move = _movingBackObject.transform.position;
		move.z -= moveZ;
		_movingBackObject.transform.position = move;
        _initialTableObject = _tableViewInstance.StartPositionList[droppedObject.iTableItem * Constant.numberOfColumnsTable + droppedObject.jTableItem];

    }

    /// <summary>
    /// Ends the move-back phase and starts prompting from the first pair.
    /// </summary>
    private void OnFinishedMovingBack()
    {
        _moveBackEnabled = false;
        Globals.GetInstance().DragAndDropSuspended = false;

        for (int i = 0; i < _exerciseViewInstance.DropableItems.Count; i++)
        {
            ObjectFactory.SimpleObject item = _exerciseViewInstance.DropableItems[i];
            item.underDropableObject = false;
            // Each element is written back after the change, so the list holds the updated value
            // even when the element type is a value type.
            _exerciseViewInstance.DropableItems[i] = item;
        }

        // Entertainment levels also hide every exercise node except the last two before prompting
        // begins.
        if(Level.LevelComplexity.entertainment == GameController.GetInstance().levelManager.GetCurrentLevelComplexity())
        {
            CleanUpExercises();
        }

        _index = 0;
        DoPromptingIteration(_index);
    }

    private void RestoreExerciseItemPosition()
    {
        if(_moveBackIndex < 0 || _moveBackIndex >= Globals.GetInstance().DroppedItems.Count)
        {
            return;
        }

        DroppedObject droppedObject = Globals.GetInstance().DroppedItems[_moveBackIndex];

        // Keeps the item's current x, sets y to 4.22 and takes z from the recorded initial
        // position.
        _exerciseViewInstance.ExerciseList[droppedObject.iExersice].item.transform.position = new Vector3
        (
            _exerciseViewInstance.ExerciseList[droppedObject.iExersice].item.transform.position.x,
            4.22f,
            _exerciseViewInstance.ExerciseInitialPositions[droppedObject.iExersice].z
        );
    }

    private void CleanUpExercises()
    {
        // Count - 2 leaves the last two nodes visible: with 5 nodes, indices 0 to 2 are hidden,
        // and with two or fewer nodes nothing changes.
        for (int i = 0; i < _exerciseModel.ExerciseNodes.Count - 2; i++)
        {
            Exercise.ExerciseNode exerciseNode = _exerciseModel.ExerciseNodes[i];
            exerciseNode.IsShow = false;
            _exerciseModel.ExerciseNodes[i] = exerciseNode;
        }
    }

    /// <summary>
    /// Linear search by item name; it returns 0 when no name matches, the same result as a match at
    /// the first entry.
    /// </summary>
    private int GetExerciseIndexByName(string name)
    {
        int index = 0;
        for (int i = 0; i < _exerciseViewInstance.ExerciseList.Count; i++)
        {
            if(name == _exerciseViewInstance.ExerciseList[i].item.name)
            {
                index = i;
                break;
            }
        }
        return index;
    }
}

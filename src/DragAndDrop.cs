/*
 * Lets the player drag a table item onto an exercise slot. Unity mouse callbacks drive three
 * phases: press records the start point and moves the item along z, drag moves it with the cursor
 * and shifts a matching slot as a hint, and release either snaps it onto the slot or sends it
 * back. Drops are recorded in the shared Globals.DroppedItems list and mirrored in the table and
 * exercise models through the IsDropped, IsShow, Value and IsPresent fields. Update plays the
 * item's return glide and the freed slot's grow-and-spin animation. Outside entertainment
 * complexity the answer is applied once enough items are dropped; in entertainment complexity each
 * drop or removal updates the exercise at once. Many methods share _targetDropableItemIndex, which
 * only the hit test sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Items;
using ObjectFactory;
using Exercise;
using Table;
using ObjectName;
using GameControl;

/// <summary>
/// Each draggable table item's name must be "TableObject" followed by its flat table index, and
/// each slot's name must be "ExerciseObject" followed by its exercise node index, because several
/// methods read these numbers with int.Parse.
/// </summary>
public class DragAndDrop : MonoBehaviour
{

	public float speed = 1;
    /// <summary>
    /// Distance the dragged item is moved along z on press; the stored start point keeps the
    /// original depth.
    /// </summary>
    public float moveZ = 0.2f;
    /// <summary>
    /// Depth step for slot moves: the hover shift uses one step, the drop pushes the slot ten
    /// steps, and the slot animation uses 0.1 and 4.5 steps.
    /// </summary>
    public float moveZDropable = 0.1f;
	/// <summary>
	/// Horizontal and vertical size of a slot's hover shift; x is scaled by _movementDirection, so
	/// the slot shifts toward the side the item started from.
	/// </summary>
	public float moveX = 0.2f;
	public float moveY = 0.5f;
	/// <summary>
	/// Scale added to a regrowing slot in x and y each frame; with 0.05, a slot at scale 0 reaches
	/// scale 1 in 20 frames.
	/// </summary>
	public float _objectGrowingSpeed = 0.05f;
	/// <summary>
	/// Degrees about z added to the spinning slot each frame.
	/// </summary>
	public float _rotationSpeed = 1;

    /// <summary>
    /// In entertainment complexity, OnAnswerApplied receives true while fewer than this many items
    /// are dropped, so 6 dropped gives true and 7 gives false.
    /// </summary>
    private const int _maxExerciseCount = 7;
    /// <summary>
    /// Number of drops that makes CheckAnswerApplied act. Start sets it from the table's select
    /// counts, and AddToDroppedObjects overwrites it with NumberOfUnknowns on each drop.
    /// </summary>
    private int _unknownExerciseCount;
    /// <summary>
    /// Either 1 or -1. A press resets it to 1, and the hit test sets -1 when the item started at or
    /// left of the slot's x.
    /// </summary>
    private float _movementDirection = 1;
    private int _previousDropableItemIndex = -1;
    /// <summary>
    /// Cleared by a press made while AnimateAllStarted is set, which makes IsItemDragable refuse
    /// until the next press.
    /// </summary>
    private bool _enableMouseDragAndDrop = true;

    private Exercise.ExerciseView _exerciseViewInstance;
    private Table.TableView _tableViewInstance;
    private GameObject gameView;

    /// <summary>
    /// Item position at press, taken before the z move; it is the target of the return glide and is
    /// passed to Globals on a drop.
    /// </summary>
    private Vector3 _currentItemStartPoint;
	private Vector3 _screenPoint;
	private Vector3 _offset;
	private Vector3 _dropableItemPosition;
	private Vector3 _dropableItemStartPoint;
	/// <summary>
	/// Probe point for the hit test: the item's position moved half its scale right and down.
	/// </summary>
	private Vector2 _currentItem;
	private Vector2 _mousePosition;
	/// <summary>
	/// Index into DropableItems. It is set only by IsPointInItem and is never reset, so
	/// MarkUnderDropable, RotateDropableItem and the drop path act on whatever slot the last hit
	/// chose.
	/// </summary>
	private int _targetDropableItemIndex;
	/// <summary>
	/// Slot entry stored by the last successful hit test; hover shifts move this entry's object.
	/// </summary>
	private ObjectFactory.SimpleObject _dropableItem;
	/// <summary>
	/// True while the target slot carries the hover shift, so the shift is undone only once.
	/// </summary>
	private bool _draggabeItemMovedUp = false;
	/// <summary>
	/// True while the item glides back to its start; it blocks dragging and stops a press from
	/// recording a new start.
	/// </summary>
	private bool _draggabeItemMovedBack = false;
	/// <summary>
	/// True while this item rests on a slot. A press then keeps the old start point, and dragging
	/// off the slot clears the flag.
	/// </summary>
	private bool _selfDropped = false;
	/// <summary>
	/// Set when a slot must regrow and spin; RotateDropableItem clears it when the slot is upright
	/// again.
	/// </summary>
	private bool _rotateDropableItem = false;
	/// <summary>
	/// Time of the last drag frame; the return glide measures its fraction from this time.
	/// </summary>
	private float _startTime;
    private float _distance;
	private Table.TableModel _tableModel;
    private Exercise.ExerciseModel _exerciseModel;
	/// <summary>
	/// Holds this item's own transform, so the glide reads the item's current position each frame.
	/// </summary>
	private Transform _startPoint;

    /// <summary>
    /// Exposes the return-glide flag to other components.
    /// </summary>
    public bool DraggabeItemMovedBack
    {
        get
        {
            return _draggabeItemMovedBack;
        }
        set
        {
            _draggabeItemMovedBack = value;
        }
    }

    // Use this for initialization
    void Start ()
    {
        _mousePosition.x = _mousePosition.y = 0;

        gameView = GameObject.Find(ObjectName.ObjectName.gameView);

        GameObject exerciseView = GameObject.Find("ExerciseView");
        if (null != exerciseView)
        {
            _exerciseViewInstance = exerciseView.GetComponent<Exercise.ExerciseView>();
        }
        GameObject tableView = GameObject.Find("TableView");
        if (null != tableView)
        {
            _tableViewInstance = tableView.GetComponent<Table.TableView>();
        }
        // The models come from the controllers' GetModel and are cast here; AddToDroppedObjects
        // fetches them again on every drop.
        _tableModel = (Table.TableModel)GameController.GetInstance().tableController.GetModel();
        _exerciseModel = (Exercise.ExerciseModel)GameController.GetInstance().exerciseController.GetModel();
        // This is only a starting count; AddToDroppedObjects replaces it before CheckAnswerApplied
        // reads it.
        _unknownExerciseCount = _tableModel.OperandSelectCount + _tableModel.OperationSelectCount;

        // Every instance that starts replaces the shared list with a new empty one.
        Items.Globals.GetInstance().DroppedItems = new List<DroppedObject>();
    }

    // Update is called once per frame
    void Update()
    {
        // While the game is paused, neither the return glide nor the slot animation advances.
        if (GameController.GetInstance().State == GameController.GameStates.paused)
            return;

        OnMoveBackDragableItem(this.gameObject);
        RotateDropableItem();
    }

    /// <summary>
    /// Unity calls these three handlers for mouse actions on this object's collider. Each handler
    /// does nothing while the game is paused or while Globals suspends drag and drop.
    /// </summary>
    void OnMouseDown()
    {
        if (GameController.GetInstance().State == GameController.GameStates.paused || Globals.GetInstance().DragAndDropSuspended)
            return;

        OnDragandDropStarted(this.gameObject);
    }

    void OnMouseDrag()
    {
        if (GameController.GetInstance().State == GameController.GameStates.paused || Globals.GetInstance().DragAndDropSuspended)
            return;

        OnDragandDropInProgress(this.gameObject);
    }

    void OnMouseUp()
    {
        if (GameController.GetInstance().State == GameController.GameStates.paused || Globals.GetInstance().DragAndDropSuspended)
            return;

        OnDragandDropFinished(this.gameObject);
    }


    /// <summary>
    /// Refuses when a press during AnimateAllStarted blocked dragging, when Globals disables
    /// dragging, during the return glide, or for an object whose name contains "ExerciseObject".
    /// </summary>
    private bool IsItemDragable(GameObject item)
    {
        if (!_enableMouseDragAndDrop)
            return false;


        if (!Items.Globals.GetInstance().DragAndDropEnabled)
            return false;

        if (_draggabeItemMovedBack)
            return false;

        if (item.name.Contains("ExerciseObject"))
            return false;

        return true;
    }

    /// <summary>
    /// Tests the probe point against each slot in list order. The first slot whose box holds the
    /// point decides the result, and later slots are not tried. The box is the slot position plus
    /// or minus this item's lossyScale on each axis: for a slot at (2, 3) and scale (1, 1), x must
    /// lie in (1, 3) and y in (2, 4). On success it stores _dropableItem and may set
    /// _movementDirection to -1.
    /// </summary>
    private bool IsPointInItem(GameObject item, Vector2 currentPoint, string objectname)
    {
        // With a value of 1 the box reaches equally far above and below the slot.
        float viewWidth = 1;

        if (null == item)
            return false;
			
        // Outside entertainment complexity, no slot accepts an item once the egg animation has
        // started.
        if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() != Level.LevelComplexity.entertainment &&  _exerciseViewInstance.EggAnimationStarted)
            return false;

        for (int i = 0; i < _exerciseViewInstance.DropableItems.Count; i++)
        {
            if (!_exerciseViewInstance.DropableItems[i].item.gameObject)
                continue;

            if (currentPoint.x > _exerciseViewInstance.DropableItems[i].item.gameObject.transform.position.x - this.gameObject.transform.lossyScale.x)
                if (currentPoint.x < _exerciseViewInstance.DropableItems[i].item.gameObject.transform.position.x + this.gameObject.transform.lossyScale.x)
                    if (currentPoint.y > _exerciseViewInstance.DropableItems[i].item.gameObject.transform.position.y - (viewWidth * this.gameObject.transform.lossyScale.y))
                        if (currentPoint.y < _exerciseViewInstance.DropableItems[i].item.gameObject.transform.position.y + this.gameObject.transform.lossyScale.y)
                        {
                            // An item already recorded on an exercise keeps its earlier target
                            // index instead of taking the slot under the point.
                            if(!IsTableItemOnExercise(objectname))
                            {
                                _targetDropableItemIndex = i;
                            }

                            // A slot that already holds an item rejects the hit.
                            if (_exerciseViewInstance.DropableItems[_targetDropableItemIndex].underDropableObject)
                                return false;

                            // The type is checked only on release, when MouseDrag is false. This
                            // call also marks the table node IsDropped on a type match, or always
                            // in entertainment complexity, and MarkUnderDropable relies on that
                            // mark later.
                            if (!Globals.GetInstance().MouseDrag && !IsSameTypeItems(item, i, false))
                                return false;

                            _dropableItem = _exerciseViewInstance.DropableItems[_targetDropableItemIndex];
                            // Compares the start x with slot i; to the left or level sets
                            // direction -1.
                            if (_currentItemStartPoint.x <= _exerciseViewInstance.DropableItems[i].item.gameObject.transform.position.x)
                            {
                                _movementDirection = -1;
                            }
                            return true;
                        }
        }
        return false;
    }

    /// <summary>
    /// Returns true when any object in the list has the same name as the item; objects are matched
    /// by name, not by reference.
    /// </summary>
    private bool IsItemInList(GameObject item, List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (item.name == list[i].name)
                return true;

        }

        return false;
    }


    /// <summary>
    /// Per-frame slot animation after an item leaves a slot. While the slot's x scale is below this
    /// item's lossyScale.x, the slot grows by _objectGrowingSpeed, spins by _rotationSpeed and
    /// moves 0.1 step along z. After that it keeps spinning until IsRotateNedded returns false,
    /// then snaps upright and the animation ends.
    /// </summary>
    private void RotateDropableItem()
    {
        if (this.gameObject == null)
            return;

        if (_rotateDropableItem && _exerciseViewInstance.DropableItems.Count > 0)
        {
            // Outside entertainment complexity, the slot object is made active again before it
            // regrows.
            if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() != Level.LevelComplexity.entertainment)
            {
                _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.SetActive(true);
            }

            // Only x is tested, because x and y always grow together.
            if (_exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.localScale.x < this.gameObject.transform.lossyScale.x)
            {
                _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.localScale += new Vector3(_objectGrowingSpeed, _objectGrowingSpeed, 0);
                Vector3 tempVector = new Vector3(0, 0, _rotationSpeed);
                _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.Rotate(tempVector);
                Vector3 tempPosition = _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.position;
                tempPosition.z -= 0.1f * moveZDropable;
                _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.position = tempPosition;
            }
            else
            {
                // eulerAngles.z lies in [0, 360), so the stop windows near 0 and near 360 both
                // mean the slot is close to upright.
                float angle = _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.eulerAngles.z;
                if (IsRotateNedded(angle))
                {
                    Vector3 tempVector = new Vector3(0, 0, _rotationSpeed);
                    _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.Rotate(tempVector);
                }
                else
                {
                    // A z angle of 360 is the same rotation as 0; setting it removes the small
                    // leftover angle.
                    _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.eulerAngles = new Vector3(0, 0, 360);
                    _rotateDropableItem = false;
                    if (!_exerciseViewInstance.DropableItems[_targetDropableItemIndex].underDropableObject)
                    {
                        Vector3 tempPosition = _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.position;
                        // At the end, a slot with no item on it is moved 4.5 steps along z.
                        tempPosition.z -= 4.5f * moveZDropable;
                        _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.position = tempPosition;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Return glide, run from Update. Each frame the item is lerped from its current position
    /// toward the start point with fraction Time.time - _startTime, which Vector3.Lerp clamps to 1,
    /// so the item lands on the start at most one second after the last drag frame. Landing frees
    /// the slot through MarkUnderDropable(false) and clears the glide and resting flags.
    /// </summary>
    public void OnMoveBackDragableItem(GameObject item)
	{
		if (_draggabeItemMovedBack)
		{
			float fracJourney = Time.time - _startTime;
			item.transform.position = Vector3.Lerp(_startPoint.position, _currentItemStartPoint, fracJourney);
			// Because _startPoint is this transform, this compares the position just set with the
			// target; Unity's Vector3 equality allows tiny differences.
			if (_startPoint.position == _currentItemStartPoint)
			{
				MarkUnderDropable(false, item);

				_draggabeItemMovedBack = false;
                item.transform.position = _currentItemStartPoint;
				_selfDropped = false;
			}
		}
	}


	/// <summary>
	/// Acts only outside entertainment complexity. Once the dropped count reaches
	/// _unknownExerciseCount, it removes the chosen table items, writes each dropped value into its
	/// exercise node, turns dragging off and notifies both views. With 2 unknowns, the second drop
	/// triggers it.
	/// </summary>
	private void CheckAnswerApplied()
    {
        if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == Level.LevelComplexity.entertainment)
            return;

        if(Globals.GetInstance().DroppedItems.Count >= _unknownExerciseCount)
	    {
			ExerciseNode node;
		    // The table items are removed before the values are copied; both steps read the same
		    // DroppedItems list.
		    OnDeleteSelectedAnswersFromTable();
		    for (int i = 0; i < Items.Globals.GetInstance().DroppedItems.Count; i++)
		    {
			    // Each node is read, changed and written back so that the change reaches the list.
			    node = _exerciseModel.ExerciseNodes[Globals.GetInstance().DroppedItems[i].iExersice];
                node.Value = Items.Globals.GetInstance().DroppedItems[i].value;
			    _exerciseModel.ExerciseNodes[Globals.GetInstance().DroppedItems[i].iExersice] = node;
		    }
            // The flag is shared in Globals, so this stops drags of every item.
            Globals.GetInstance().DragAndDropEnabled = false;

            _exerciseViewInstance.SendMessage("OnInstantiateExerciseItems");

            gameView.SendMessage("OnAnswerApplied", false);

        }
        
    }

	/// <summary>
	/// Sets the occupied flag of the ExerciseList entry at the target index. A call with true does
	/// only that. A call with false also frees the table item: if its node is marked dropped, its
	/// entry leaves DroppedItems and the DropableItems slot is cleared. IsDropped is then reset,
	/// and in entertainment complexity the exercise display is refreshed.
	/// </summary>
	private void MarkUnderDropable(bool dropable, GameObject item)
    {
        if(_exerciseViewInstance.ExerciseList.Count > 0)
        {
            SimpleObject tempSimpleObject = _exerciseViewInstance.ExerciseList[_targetDropableItemIndex];
            tempSimpleObject.underDropableObject = dropable;
            _exerciseViewInstance.ExerciseList[_targetDropableItemIndex] = tempSimpleObject;

            if (!dropable)
            {
				// Hides the exercise at the target index, unless drag and drop is suspended.
				if(GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == Level.LevelComplexity.entertainment && !Globals.GetInstance().DragAndDropSuspended)
				{
					ExerciseNode node = _exerciseModel.ExerciseNodes[_targetDropableItemIndex];
					node.IsShow = false;
					_exerciseModel.ExerciseNodes[_targetDropableItemIndex] = node;	
				}
				
                // The text after the 11-character "TableObject" prefix is the flat table index.
                int length = item.name.Length;
                int prefixLength = "TableObject".Length;
                string subName = item.name.Substring(prefixLength, length - prefixLength);

                ExerciseNode tableNode;
                // With 4 columns, "TableObject9" gives row 2 and column 1.
                int i = int.Parse(subName) / Constant.numberOfColumnsTable;
                int j = int.Parse(subName) % Constant.numberOfColumnsTable;
                tableNode = _tableModel.TableNodes.Matrix[i][j];
                // The entry is found by rebuilding its name; if the lookup returns -1, nothing is
                // removed.
                if (Globals.GetInstance().DroppedItems.Count > 0 && tableNode.IsDropped)
                {
                    int currentDroppedObjectIndex = GetDroppedObjectIndexByName(item.name);
                    if (currentDroppedObjectIndex >= 0 && currentDroppedObjectIndex < Globals.GetInstance().DroppedItems.Count)
                    {
                        Globals.GetInstance().DroppedItems.RemoveAt(currentDroppedObjectIndex);
                    }

                    SimpleObject currentDroppebleObject = _exerciseViewInstance.DropableItems[_targetDropableItemIndex];
                    currentDroppebleObject.underDropableObject = false;
                    _exerciseViewInstance.DropableItems[_targetDropableItemIndex] = currentDroppebleObject;
                }

                // Here dropable is false, so the node becomes free for another drop.
                tableNode.IsDropped = dropable;
                _tableModel.TableNodes.Matrix[i][j] = tableNode;

                // In entertainment complexity, the remaining drops are shown again and the game
                // view learns whether fewer than _maxExerciseCount items are dropped.
                if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == Level.LevelComplexity.entertainment)
                {
                    CheckExerciseValidity();
                    gameView.SendMessage("OnAnswerApplied", Globals.GetInstance().DroppedItems.Count < _maxExerciseCount);
                }
            }
        }
    }

    /// <summary>
    /// Records a drop on the target slot. It reads the row, column and value from this item's name
    /// and the table model, and the exercise index from the slot's name. It then appends a
    /// DroppedObject, marks the slot occupied and sends the egg or leaf message according to the
    /// node type. A name no longer than its prefix records nothing.
    /// </summary>
    private void AddToDroppedObjects(GameObject item)
    {
        int length = item.name.Length;
        int prefixLength = "TableObject".Length;
        // The models and the required count are refreshed on every drop, so CheckAnswerApplied
        // compares against NumberOfUnknowns.
        _tableModel = (Table.TableModel)GameController.GetInstance().tableController.GetModel();
        _exerciseModel = (Exercise.ExerciseModel)GameController.GetInstance().exerciseController.GetModel();
        _unknownExerciseCount = _exerciseModel.NumberOfUnknowns;
        if (length > prefixLength)
        {
            DroppedObject droppedObject = new DroppedObject();

            string subName = item.name.Substring(prefixLength, length - prefixLength);
            droppedObject.iTableItem = int.Parse(subName) / Constant.numberOfColumnsTable;
            droppedObject.jTableItem = int.Parse(subName) % Constant.numberOfColumnsTable;
            droppedObject.value = _tableModel.TableNodes.Matrix[droppedObject.iTableItem][droppedObject.jTableItem].Value;

            length = _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.name.Length;
            prefixLength = "ExerciseObject".Length;
            if (length > prefixLength)
            {
                subName = _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.name.Substring(prefixLength, length - prefixLength);
                // Both iExersice and the entry's name come from the slot's number; for example,
                // "ExerciseObject3" gives 3.
                droppedObject.iExersice = int.Parse(subName);
                droppedObject.name = "ExerciseObject" + subName;
                Globals.GetInstance().DroppedItems.Add(droppedObject);
                SimpleObject tempSimpleObject = _exerciseViewInstance.DropableItems[_targetDropableItemIndex];
                tempSimpleObject.underDropableObject = true;
                _exerciseViewInstance.DropableItems[_targetDropableItemIndex] = tempSimpleObject;

                // Node types other than operand and operation send no message.
                if (tempSimpleObject.itemNode.Type == Constant.ExerciseNodeType.operand)
                {
                    gameView.SendMessage("OnDroppedOnTheEgg");
                }
                else if (tempSimpleObject.itemNode.Type == Constant.ExerciseNodeType.operation)
                {
                    gameView.SendMessage("OnDroppedOnTheLeaf");
                }

                // Entertainment complexity shows the choice at once: the exercise node takes the
                // table node's type and value, and the item snaps to that exercise's initial
                // position.
                if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == Level.LevelComplexity.entertainment)
                {
                    ExerciseNode node = _exerciseModel.ExerciseNodes[int.Parse(subName)];
                    node.IsShow = true;
                    node.Type = _tableModel.TableNodes.Matrix[droppedObject.iTableItem][droppedObject.jTableItem].Type;
                    node.Value = _tableModel.TableNodes.Matrix[droppedObject.iTableItem][droppedObject.jTableItem].Value;
                    _exerciseModel.ExerciseNodes[int.Parse(subName)] = node;
                    item.transform.position = _exerciseViewInstance.ExerciseInitialPositions[int.Parse(subName)];

                    CheckExerciseValidity();
                    gameView.SendMessage("OnAnswerApplied", Globals.GetInstance().DroppedItems.Count < _maxExerciseCount);
                }
            }
        }
    }

    /// <summary>
    /// Marks the table node of every dropped entry as not present.
    /// </summary>
    public void OnDeleteSelectedAnswersFromTable()
	{
		for (int i = 0; i < Globals.GetInstance().DroppedItems.Count; i++)
	    {
			ExerciseNode node = _tableModel.TableNodes.Matrix[Globals.GetInstance().DroppedItems[i].iTableItem][Globals.GetInstance().DroppedItems[i].jTableItem];
		    node.IsPresent = false;
		    _tableModel.TableNodes.Matrix[Globals.GetInstance().DroppedItems[i].iTableItem][Globals.GetInstance().DroppedItems[i].jTableItem] = node;
		}
			
	}

    /// <summary>
    /// Compares the type of this item's table node with the type of the exercise node for slot
    /// index. With checkOnly set outside entertainment complexity, it only compares. Otherwise a
    /// table node that is not yet dropped is marked IsDropped on a type match, or always in
    /// entertainment complexity, where the result is true. A node already dropped gives false, and
    /// so does a slot name no longer than "ExerciseObject".
    /// </summary>
    private bool IsSameTypeItems(GameObject item, int index, bool checkOnly)
    {
        int length = item.name.Length;
        int prefixLength = "TableObject".Length;
        int i, j;
        int exerciseNameLength, exercisePrefixLength;

        string subName = item.name.Substring(prefixLength, length - prefixLength);
        i = int.Parse(subName) / Constant.numberOfColumnsTable;
        j = int.Parse(subName) % Constant.numberOfColumnsTable;

        exerciseNameLength = _exerciseViewInstance.DropableItems[index].item.gameObject.name.Length;
        exercisePrefixLength = "ExerciseObject".Length;
        if (exerciseNameLength > exercisePrefixLength)
        {
            subName = _exerciseViewInstance.DropableItems[index].item.gameObject.name.Substring(exercisePrefixLength, exerciseNameLength - exercisePrefixLength);
            int k = int.Parse(subName);

            // This is the path the hover hint uses during dragging, where nothing may change.
            if (checkOnly && GameController.GetInstance().levelManager.GetCurrentLevelComplexity() != Level.LevelComplexity.entertainment)
            {
                return _exerciseModel.ExerciseNodes[k].Type == _tableModel.TableNodes.Matrix[i][j].Type;
            }
            else if (!_tableModel.TableNodes.Matrix[i][j].IsDropped)
            {

                // IsDropped is set on a local value; only the writes below store it.
                ExerciseNode node = _tableModel.TableNodes.Matrix[i][j];
                node.IsDropped = true;


                if (_exerciseModel.ExerciseNodes[k].Type == _tableModel.TableNodes.Matrix[i][j].Type)
                {
                    _tableModel.TableNodes.Matrix[i][j] = node;
                }

                // In entertainment complexity, any type is accepted.
                if (GameController.GetInstance().levelManager.GetCurrentLevelComplexity() == Level.LevelComplexity.entertainment)
                {
                    _tableModel.TableNodes.Matrix[i][j] = node;
                    return true;
                }
            }
            else
            {
                return false;
            }

            // Reached only outside entertainment complexity, for a node that was not yet dropped.
            if (_exerciseModel.ExerciseNodes[k].Type == _tableModel.TableNodes.Matrix[i][j].Type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true when the point is within 0.01 of the stored mouse point on both axes, for
    /// example stored (1, 2) and point (1.005, 2.003). Otherwise it stores the point and returns
    /// false, so small cursor jitter does not undo the hover shift.
    /// </summary>
    private bool IsMouseInSamePoint(Vector2 currentPoint)
    {
        if( (Mathf.Abs(_mousePosition.x - currentPoint.x) < 0.01f) && 
           ( Mathf.Abs(_mousePosition.y - currentPoint.y) < 0.01f) )
        {
            return true;
        }

        _mousePosition = currentPoint;
        return false;
    }


	/// <summary>
	/// Undoes the target slot's hover shift by the same x, y and z amounts, if the shift was
	/// applied.
	/// </summary>
	private void RestoreDropableItemPosition()
	{
        if (_draggabeItemMovedUp)
        {
            Vector3 tempVector = _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.position;

            tempVector.x -= moveX * _movementDirection; 
			tempVector.y += moveY;
            tempVector.z += moveZDropable; 

			_exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.position = tempVector;

        }
    }

	/// <summary>
	/// Returns each exercise item to its initial x at the fixed height 4.2200003 and keeps its
	/// depth; skipped while the egg animation runs.
	/// </summary>
	private void LayoutExercisePanel()
	{ 
        if (_exerciseViewInstance.EggAnimationStarted)
            return;

        for (int i = 0; i < _exerciseViewInstance.ExerciseList.Count; i++)
		{
			_exerciseViewInstance.ExerciseList[i].item.transform.position = new Vector3(_exerciseViewInstance.ExerciseInitialPositions[i].x,
			                                                                            4.2200003f,
			                                                                           _exerciseViewInstance.ExerciseList[i].item.transform.position.z);
		}
	}

    /// <summary>
    /// Keeps each exercise item's x and sets the fixed height. An item with a table item on it
    /// keeps its depth; any other item gets its initial depth.
    /// </summary>
    private void LayoutExercisePanelByZ()
    {
        if (_exerciseViewInstance.EggAnimationStarted)
            return;

        // When an index has no initial position and no table item on it, the depth from the
        // previous item is reused, or 0 for the first item.
        float zTempPosition = 0;
        for (int i = 0; i < _exerciseViewInstance.ExerciseList.Count; i++)
        {
            if (IsExerciseItemUnderTableObject(_exerciseViewInstance.ExerciseList[i]))
            {
                zTempPosition = _exerciseViewInstance.ExerciseList[i].item.transform.position.z;
            }
            else if(i >=0 && i < _exerciseViewInstance.ExerciseInitialPositions.Count)
            {
                zTempPosition = _exerciseViewInstance.ExerciseInitialPositions[i].z;
            }

            _exerciseViewInstance.ExerciseList[i].item.transform.position = new Vector3(_exerciseViewInstance.ExerciseList[i].item.transform.position.x,
                                                                                        4.2200003f,
                                                                                        zTempPosition);
        }
    }

    /// <summary>
    /// Matches by name against the slots marked occupied in DropableItems.
    /// </summary>
    private bool IsExerciseItemUnderTableObject(SimpleObject exerciseItem)
    {
        for(int i = 0; i < _exerciseViewInstance.DropableItems.Count; i++)
        {
            if (_exerciseViewInstance.DropableItems[i].underDropableObject)
            {
                if (exerciseItem.item.name == _exerciseViewInstance.DropableItems[i].item.name)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true when the name belongs to a table item recorded in DroppedItems; each entry's
    /// position in TableList is row * columns + column.
    /// </summary>
    private bool IsTableItemOnExercise(string itemName)
    {
        SimpleObject tableItem;
        for (int i = 0; i < Globals.GetInstance().DroppedItems.Count; i++)
        {
            tableItem = _tableViewInstance.TableList[Items.Globals.GetInstance().DroppedItems[i].iTableItem * Constant.numberOfColumnsTable + Items.Globals.GetInstance().DroppedItems[i].jTableItem];
            if (itemName == tableItem.item.gameObject.name)
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Release handler. If the item hits a free slot and is not already resting on one, it snaps to
    /// the slot's initial exercise position, the slot is pushed back, and the drop is recorded. If
    /// it hits a slot while already resting, it is only placed beside the slot. On a miss, the
    /// hover shift is undone and both the return glide and the slot animation start.
    /// </summary>
    public void OnDragandDropFinished(GameObject item)
    {
        if (_exerciseViewInstance.AnimateAllStarted)
        {
            return;
        }
        // Outside entertainment complexity, an item placed on an exercise cannot be released
        // during the egg animation.
        if (IsTableItemOnExercise(this.gameObject.name) && _exerciseViewInstance.EggAnimationStarted &&
            GameController.GetInstance().levelManager.GetCurrentLevelComplexity() != Level.LevelComplexity.entertainment)
            return;

        // MouseDrag is cleared before the hit test so that the test runs the type check and marks
        // the node IsDropped.
        Globals.GetInstance().MouseDrag = false;

        if (!IsItemDragable(item))
            return;
			
		// Same probe point as during dragging: half the scale right and down from the position.
		_currentItem.x = item.transform.position.x + item.transform.lossyScale.x * 0.5f;
		_currentItem.y = item.transform.position.y - item.transform.lossyScale.y * 0.5f;

		if (IsPointInItem(item, _currentItem, item.name))
		{
			Vector3 tempPosition = _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.position;
			_draggabeItemMovedBack = false;

            if (!_selfDropped)
            {
                tempPosition.x -= moveX * _movementDirection; 
                tempPosition.y += moveY;
                tempPosition.z += moveZDropable; 

				if(!Globals.GetInstance().DragAndDropSuspended)
				{
					// The position built from the slot offset is replaced by the matching
					// exercise's initial position when one exists.
					tempPosition = GetExerciseItemInitialPosition(_exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.name, tempPosition);
					this.transform.position = tempPosition;
				}

                // The slot is moved back from its hover shift and ten depth steps further along z.
                if (_draggabeItemMovedUp)
                {
                    _dropableItemPosition.x -= moveX * _movementDirection;
                    _dropableItemPosition.y += moveY;
                    _dropableItemPosition.z += 10 * moveZDropable;

                    _dropableItem.item.gameObject.transform.position = _dropableItemPosition;
                }

                _exerciseViewInstance._lastDroppetItem = _exerciseViewInstance.DropableItems[_targetDropableItemIndex];
                _exerciseViewInstance.SendMessage("OnObjectDropped");
                // CheckAnswerApplied runs last because it counts the entry that
                // AddToDroppedObjects appends.
                Globals.GetInstance().CurrentItemStartPoint = _currentItemStartPoint;
                _selfDropped = true;
                MarkUnderDropable(true, item);
                AddToDroppedObjects(item);
                LayoutExercisePanelByZ();
                CheckAnswerApplied();
            }
            else
            {
                // The item already rests on a slot, so it is placed beside the slot and moved
                // moveZ along z.
                tempPosition.x -= moveX*_movementDirection; 
                tempPosition.y += moveY; 
                tempPosition.z -= moveZ; 

                item.transform.position = tempPosition;
                
            }
        }
        else
        {
            // RestoreDropableItemPosition acts only if the hover shift was applied.
            RestoreDropableItemPosition();

            // This is the item's own transform, so the glide starts from wherever the item is now.
            _startPoint = this.transform;
		    _distance = Vector3.Distance(_startPoint.position, _currentItemStartPoint);
            _draggabeItemMovedBack = true;
			// The slot regrows and spins even if the item never rested on it.
			_rotateDropableItem = true;
			LayoutExercisePanelByZ();
        }

        // Any release ends the hover shift.
        _draggabeItemMovedUp = false;
    }

    /// <summary>
    /// Press handler. It records the start point, screen depth and cursor offset only when the item
    /// neither rests on a slot nor is gliding back, so a later press on a placed item keeps its
    /// first start point.
    /// </summary>
    public void OnDragandDropStarted(GameObject item)
    {
        if (_exerciseViewInstance.AnimateAllStarted)
        {
            // A press during AnimateAllStarted blocks this whole drag through IsItemDragable.
            _enableMouseDragAndDrop = false;
            return;
        }

        _enableMouseDragAndDrop = true;
        if (IsTableItemOnExercise(this.gameObject.name) && _exerciseViewInstance.EggAnimationStarted &&
            GameController.GetInstance().levelManager.GetCurrentLevelComplexity() != Level.LevelComplexity.entertainment)
            return;


        if (IsItemDragable(this.gameObject))
            gameView.SendMessage("OnDragAnElement");

        LayoutExercisePanelByZ();
        Globals.GetInstance().MouseDrag = false;

        if (!_selfDropped && !_draggabeItemMovedBack)
        {
            _movementDirection = 1;
            // The start point is taken before the z move below, so the return glide restores the
            // original depth.
            _currentItemStartPoint = item.transform.position;
            _screenPoint = Camera.main.WorldToScreenPoint(item.transform.position);
			if(!Globals.GetInstance().DragAndDropSuspended)
			{
				Vector3 tempPosition = this.transform.position; 
				tempPosition.z -= moveZ;
				this.transform.position =  tempPosition;
			}

            // Offset between the item and the cursor's world point at the item's screen depth, so
            // the item keeps the point where it was grabbed instead of jumping to the cursor.
            _offset = item.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z));
        }
    }

    /// <summary>
    /// Drag handler, run each frame the mouse is held. The item follows the cursor, and outside
    /// entertainment complexity the hit test drives the hover shift of a matching slot. Leaving a
    /// slot undoes the shift. Leaving the slot this item rested on shrinks that slot, and
    /// RotateDropableItem regrows it after a missed release.
    /// </summary>
    public void OnDragandDropInProgress(GameObject item)
    {
        // Set first so that the hit test skips the type check, which would mark nodes during
        // dragging.
        Globals.GetInstance().MouseDrag = true;
        if (_exerciseViewInstance.AnimateAllStarted)
        {
            return;
        }
        if (IsTableItemOnExercise(this.gameObject.name) && _exerciseViewInstance.EggAnimationStarted &&
            GameController.GetInstance().levelManager.GetCurrentLevelComplexity() != Level.LevelComplexity.entertainment)
            return;


        if (!IsItemDragable(item))
            return;

        Vector3 curPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curPos) + _offset;
        if(!Globals.GetInstance().DragAndDropSuspended)
		{
			this.transform.position = curPosition;
		}

        _currentItem.x = item.transform.position.x + this.gameObject.transform.lossyScale.x * 0.5f;
        _currentItem.y = item.transform.position.y - this.gameObject.transform.lossyScale.y * 0.5f;

		// Restarts the glide clock on every drag frame, so the return glide's fraction counts from
		// the last one.
		_startTime = Time.time;
		
		if (IsPointInItem(item, _currentItem, item.name))
		{
			_dropableItemPosition = _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.position;
			// The shift happens once per hover, only for a matching type and only for an item that
			// is not resting on a slot.
			if (!_draggabeItemMovedUp && !_selfDropped &&
                 GameController.GetInstance().levelManager.GetCurrentLevelComplexity() != Level.LevelComplexity.entertainment && IsSameTypeItems(item, _targetDropableItemIndex, true))
			{
                _dropableItemPosition.x += moveX * _movementDirection; 
                _dropableItemPosition.y -= moveY; 
                _dropableItemPosition.z -= moveZDropable; 

				_dropableItem.item.gameObject.transform.position = _dropableItemPosition;
                _draggabeItemMovedUp = true; 
                _dropableItemStartPoint = _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.position;
			}
		}
		else
		{
            // The 0.01 jitter test keeps a nearly still cursor from undoing the shift.
            if( _draggabeItemMovedUp && !_selfDropped && !IsMouseInSamePoint(_currentItem) &&
               GameController.GetInstance().levelManager.GetCurrentLevelComplexity() != Level.LevelComplexity.entertainment)
			{
                _dropableItemPosition.x -= moveX * _movementDirection;
                _dropableItemPosition.y += moveY;
                _dropableItemPosition.z += moveZDropable;

                _dropableItem.item.gameObject.transform.position = _dropableItemPosition;
		        _draggabeItemMovedUp = false;
			}

            if (_selfDropped)
            {
                curPosition = _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.position;
                _dropableItem.item.gameObject.transform.position = curPosition;
                _selfDropped = false;
                // Subtracts this item's lossyScale from the slot's scale in x and y; with equal
                // scales, the slot shrinks to 0.
                _exerciseViewInstance.DropableItems[_targetDropableItemIndex].item.gameObject.transform.localScale -= new Vector3(item.transform.lossyScale.x, item.transform.lossyScale.y, 0);
			}

			// Away from any slot, the exercise items return to their initial x and the fixed
			// height.
			LayoutExercisePanel();
		} 	
    }

	/// <summary>
	/// Clears all four motion flags; the target index, the start point and DroppedItems are kept.
	/// </summary>
	public void OnResetDragAndDrop()
	{
		_draggabeItemMovedUp = false;
		_draggabeItemMovedBack = false;
		_selfDropped = false;
		_rotateDropableItem = false;
	}

    /// <summary>
    /// Frees the target slot and starts its regrow animation without moving the item.
    /// </summary>
    public void OnMoveBackTableItem(GameObject item)
    {
        MarkUnderDropable(false, item);
        _rotateDropableItem = true;
    }


    /// <summary>
    /// Returns the initial position of the last exercise whose name matches, with y set to
    /// 4.2200003; with no match, the given position comes back unchanged.
    /// </summary>
    private Vector3 GetExerciseItemInitialPosition(string itemName, Vector3 currentPosition)
    {
        Vector3 tempVector = currentPosition;
        
        for(int i = 0; i < _exerciseViewInstance.ExerciseList.Count; i++)
        {
            if (itemName == _exerciseViewInstance.ExerciseList[i].item.gameObject.name && i < _exerciseViewInstance.ExerciseInitialPositions.Count)
            {
                tempVector = _exerciseViewInstance.ExerciseInitialPositions[i];
                tempVector.y = 4.2200003f;
            }
        }

        return tempVector;
    }

	/// <summary>
	/// Rebuilds "TableObject" plus row * columns + column for each entry and returns the first
	/// match, or -1 if none matches.
	/// </summary>
	private int GetDroppedObjectIndexByName(string name)
    {
        int index = -1;
        string currentName;
        for (int i = 0; i < Globals.GetInstance().DroppedItems.Count; i++)
        {
            currentName = "TableObject" + (Globals.GetInstance().DroppedItems[i].iTableItem * Constant.numberOfColumnsTable + Globals.GetInstance().DroppedItems[i].jTableItem);
            if (name == currentName)
            {
                index = i;
                break;
            }
        }

        return index;
    }

    /// <summary>
    /// Sets IsShow on the exercise node of each dropped entry.
    /// </summary>
    private void CheckExerciseValidity()
    {
        ExerciseNode node;
        for (int i = 0; i < Globals.GetInstance().DroppedItems.Count; i++)
        {
            // The bound applies to the loop position i; entries at or beyond the node count are
            // skipped.
            if(i < _exerciseModel.ExerciseNodes.Count)
            {
                node = _exerciseModel.ExerciseNodes[Globals.GetInstance().DroppedItems[i].iExersice];
                node.IsShow = true;
                _exerciseModel.ExerciseNodes[Globals.GetInstance().DroppedItems[i].iExersice] = node;
            }
        }
    }

    /// <summary>
    /// Returns false, which ends the spin, when the angle is in [0, 5] or is at least 348; for
    /// example, 100 gives true, while 3 and 350 give false.
    /// </summary>
    bool IsRotateNedded(float angle)
    {
        return !( 0 <= angle && angle <= 5  ) && !( 360.0 - angle <= 12 );
    }
}

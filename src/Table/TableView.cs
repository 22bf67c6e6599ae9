/*
 * Builds the on-screen grid of 40 puzzle pieces from the table model and animates it. When the
 * model reports a table, the old pieces are destroyed and a 4-by-10 grid is instantiated. Each
 * piece is paired by index with an empty marker at its home position. On Start the pieces are
 * pushed 9 units diagonally toward the four corners, and each frame they are lerped back to their
 * markers until the last one arrives, which sets Globals.TableAnimated. Pieces the model lists as
 * regenerated are shrunk, then spin and grow back for 40 frames, and every Update step is skipped
 * while the game is paused.
 */
using System.Collections.Generic;
using Interfaces;
using ObjectName;
using ObjectFactory;
using Exercise;
using UnityEngine;
using Utilities;
using Items;
using GameControl;


namespace Table
{
    public class TableView : MonoBehaviour
    {
        #region Private fields

        /// <summary>
        /// Which corner a quadrant of pieces is pushed toward before the fly-in; each direction
        /// moves both x and y by 9 units.
        /// </summary>
        enum OffsetDirection { upLeft, upRight, downLeft, downRight };
        /// <summary>
        /// Number of frames the regrow animation runs; with -9 degrees and 0.05 scale per frame
        /// this gives one full turn and 2.0 of added scale.
        /// </summary>
        const float rotationMaxCount = 40.0f;

        /// <summary>
        /// Pieces in row-major order, so row i, column j sits at index i*10+j; every index lookup
        /// in this class relies on that layout, and absent cells stay in the list, only
        /// deactivated, to keep it.
        /// </summary>
        List<SimpleObject> _tableList = new List<SimpleObject>();
        /// <summary>
        /// Empty markers at each piece's home position, kept parallel to _tableList: entry k is
        /// where piece k ends its fly-in.
        /// </summary>
        List<UnityEngine.GameObject> _startPositionList = new List<UnityEngine.GameObject>();
        /// <summary>
        /// Pieces to spin and regrow, rebuilt every frame from the model's regenerated indices.
        /// </summary>
        List<UnityEngine.GameObject> _objectToRotate = new List<UnityEngine.GameObject>();
        /// <summary>
        /// Distance from each shifted piece to its marker, appended by CalculatePath.
        /// </summary>
        List<float> _journeyList = new List<float>();
        TableModel _model;

        /// <summary>
        /// Time the fly-in began; MoveItem measures elapsed seconds from here.
        /// </summary>
        float startTime;
        /// <summary>
        /// Seconds until the lerp factor reaches 1 and every piece sits exactly on its marker.
        /// </summary>
        float animationDuration = 5.0f;
        /// <summary>
        /// Degrees about z applied per frame while regrowing.
        /// </summary>
        float _rotationSpeed = -9.0f;
        /// <summary>
        /// Amount added to local x and y scale per frame while regrowing.
        /// </summary>
        float _objectGrowingSpeed = 0.05f;

        /// <summary>
        /// True while the fly-in runs; cleared when the last piece reaches its marker.
        /// </summary>
        bool _isAnimtaionEnabled = false;
        /// <summary>
        /// True while regrow frames remain; _rotationCount counts them.
        /// </summary>
        bool _rotateTableObject = false;
        float _rotationCount = 0.0f;
        #endregion

        /// <summary>
        /// Prefab cloned for each grid cell; its lossy scale sets the cell spacing, and it needs a
        /// TextMesh child, with the text transform as child 0 for operator placement.
        /// </summary>
        public GameObject TableObject;

        #region Public fields

        public List<SimpleObject> TableList
        {
            get { return _tableList; }
            set { _tableList = value; }
        }

        /// <summary>
        /// Replacing this list must keep it parallel to TableList, since both are walked with the
        /// same index.
        /// </summary>
        public List<GameObject> StartPositionList
        {
            get { return _startPositionList; }
            set { _startPositionList = value; }
        }

        #endregion

        #region Monobehaviour

        void Awake()
        {

        }

        void LateUpdate()
        {
        }

        void Start()
        {
            PrepareAnimation();
        }

        /// <summary>
        /// Order matters: the fly-in moves first, then the regenerated list is refreshed from the
        /// model, so RotateObject works on the current pieces.
        /// </summary>
        void Update()
        {
            if (GameControl.GameController.GetInstance().State == GameController.GameStates.paused)
            {
                return;
            }
            Animate();
            GetRegeneratedItems();
            RotateObject(_objectToRotate);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Create Table based on table node
        /// </summary>
        /// <param name="table"></param>
        void Create(CustomMatrix<ExerciseNode> table)
        {
            // A struct, so every field must be assigned below before the value is added to the
            // list, or the compiler rejects it as unassigned; the list stores a copy.
            SimpleObject simpleObject;

            int counter = 0;
            // Rows 0 to 3 and columns 0 to 9 give 40 pieces, matching Constant.numberOfRowsTable
            // and numberOfColumnsTable.
            for (int i = 0; i < Constant.numberOfRowsTable; i++)
            {
                for (int j = 0; j < Constant.numberOfColumnsTable; j++)
                {
                    // Cell origin is x = -10.82 + j*(width + 0.25) and y = 1.67 - i*(height +
                    // 0.25); with a scale of 1, row 1 column 2 lands at (-8.32, 0.42).
                    GameObject tableItem = Instantiate(TableObject,
                        new Vector3(Constant.tableX + j * (TableObject.transform.lossyScale.x + Constant.horizontalGap),
                                     Constant.tableY - i * (TableObject.transform.lossyScale.y + Constant.verticalGap), 0f), Quaternion.identity) as GameObject;
                    // Absent cells are still created and listed, only hidden, so the i*10+j
                    // indexing stays valid.
                    if (!table.Matrix[i][j].IsPresent)
                    {
                        tableItem.active = false;
                    }

                    tableItem.name = "TableObject" + counter;
                    // The marker records the home position that ShiftItems later moves the piece
                    // away from and MoveItem brings it back to.
                    GameObject startingPoint = new GameObject(tableItem.name);
                    startingPoint.transform.position = tableItem.transform.position;

                    _startPositionList.Add(startingPoint);

                    TextMesh textMesh = tableItem.GetComponentInChildren<TextMesh>();

                    textMesh.text = table.Matrix[i][j].Value;

                    var meshRenderer = tableItem.GetComponent<MeshRenderer>();
                    // The int overload of Random.Range excludes its upper bound, so imageIndex
                    // runs from 0 to numberOfBirds - 1.
                    var imageIndex = Random.Range(0, ObjectName.ResourceName.numberOfBirds);
                    // Operands get a plain bird material and operators a spear material; other
                    // node types keep the prefab's material.
                    if (table.Matrix[i][j].Type == Constant.ExerciseNodeType.operand)
                    {
                        var material = Resources.Load(ResourceName.birdMaterials[imageIndex], typeof(Material)) as Material;
                        meshRenderer.material = material;
                    }
                    else if (table.Matrix[i][j].Type == Constant.ExerciseNodeType.operation)
                    {
                        var material = Resources.Load(ResourceName.birdSpearMaterials[imageIndex], typeof(Material)) as Material;
                        meshRenderer.material = material;

                        AdjustOperationFont(tableItem, textMesh.text);
                    }

                    simpleObject.item = tableItem;
                    simpleObject.dropable = false;
                    simpleObject.dragable = true;
                    simpleObject.birthAnimationType = Constant.ItemAnimationType.rotation;
                    simpleObject.rightAnswerAnimationType = Constant.ItemAnimationType.rotation;
                    simpleObject.wrongAnswerAnimationType = Constant.ItemAnimationType.rotation;
                    simpleObject.aliveAnimationType = Constant.ItemAnimationType.rotation;
                    simpleObject.underDropableObject = false;
                    simpleObject.itemNode = table.Matrix[i][j];

                    _tableList.Add(simpleObject);
                    counter++;
                }
            }
        }

        /// <summary>
        /// Repositions and rescales the text child for each operator symbol; text other than + - *
        /// / keeps the prefab's placement.
        /// </summary>
        private void AdjustOperationFont(GameObject item, string text)
        {
            var textTransform = item.transform.GetChild(0);
            if (textTransform != null)
            {
                switch (text)
                {
                    case "+":
                        textTransform.localPosition = new Vector3(0.0f, -0.1f, -35.0f);
                        textTransform.localScale = new Vector3(.03f, .025f, 100.0f);
                        break;
                    case "-":
                        textTransform.localPosition = new Vector3(-.03f, -.03f, -35.0f);
                        textTransform.localScale = new Vector3(.05f, .025f, 100.0f);
                        break;
                    case "*":
                        textTransform.localPosition = new Vector3(0.0f, -.2f, -35.0f);
                        textTransform.localScale = new Vector3(.03f, .025f, 100.0f);
                        break;
                    case "/":
                        textTransform.localPosition = new Vector3(0.0f, -.1f, -35.0f);
                        textTransform.localScale = new Vector3(.03f, .02f, 100.0f);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// method that is called when the table is ready
        /// </summary>
        public void OnTableReady()
        {
            // Destroys the previous grid's pieces and markers; Unity defers Destroy to the end of
            // the frame, and one shared index works because Create fills both lists together.
            for (int i = 0; i < _tableList.Count; i++)
            {
                Destroy(_tableList[i].item.gameObject);
                Destroy(_startPositionList[i]);
            }

            // Both predicates always return true, so these calls empty the lists.
            _tableList.RemoveAll(PredicateAll);
            _startPositionList.RemoveAll(PredicateStartPoints);

            // The controller's model is cast to TableModel; its TableNodes feed Create and its
            // RegeneratedIndexList selects the pieces to regrow.
            _model = (TableModel)GameController.GetInstance().tableController.GetModel();

            Create(_model.TableNodes);

            // Runs only when some cells were regenerated: it restarts the 40-frame count, collects
            // those pieces now rather than waiting for Update, and shrinks them so RotateObject
            // grows them back.
            if (_model.RegeneratedIndexList.Count > 0)
            {
                _rotationCount = 0;
                _rotateTableObject = true;
                GetRegeneratedItems();
                MakeObjectsSmaller(_objectToRotate);
            }
        }

        /// <summary>
        /// predicate all
        /// </summary>
        /// <param name="item">item</param>
        /// <returns></returns>
        static bool PredicateAll(SimpleObject item)
        {
            return true;
        }

        /// <summary>
        /// predicate all step
        /// </summary>
        /// <param name="item">start point</param>
        /// <returns></returns>
        static bool PredicateStartPoints(UnityEngine.GameObject item)
        {
            return true;
        }

        /// <summary>
        /// Animate every item for it's turn
        /// </summary>
        /// <param name="item">item to be animated</param>
        /// <param name="path">path</param>
        /// <param name="endPosition">end position</param>
        /// <param name="index"> index</param>
        private void MoveItem(GameObject item, float path, Vector3 endPosition, int index)
        {
            // Holds elapsed seconds since startTime; dividing by 5 gives the lerp factor, so 1
            // second gives 0.2.
            float distCovered = (Time.time - startTime);
            float fracJourney = distCovered / animationDuration;
            // Lerps from the current position rather than the starting one, so each frame closes a
            // growing share of the remaining gap; Vector3.Lerp clamps the factor to 1, so after 5
            // seconds the piece lands on endPosition.
            item.transform.position = UnityEngine.Vector3.Lerp(item.transform.position, endPosition, fracJourney);

            // Only the last piece, row 3 column 9, is tested; it was shifted 9 units right, so it
            // approaches from larger x and counts as arrived within 0.01 of its marker.
            if (index == _tableList.Count - 1)
            {
                if (item.transform.position.x <= endPosition.x + 0.01f)
                {
                    Globals.GetInstance().TableAnimated = true;
                    _isAnimtaionEnabled = false;
                }
            }
        }

        /// <summary>
        /// calculate the path for animation
        /// </summary>
        private void CalculatePath()
        {
            // Needs _startPositionList to be at least as long as _tableList; values are appended,
            // so each call adds another entry per piece.
            for (int i = 0; i < _tableList.Count; i++)
            {
                _journeyList.Add(Vector3.Distance(_tableList[i].item.transform.position, _startPositionList[i].transform.position));
            }
        }

        /// <summary>
        /// prepare positions and start animation
        /// </summary>
        private void PrepareAnimation()
        {
            // Fly-in timing starts here, so MoveItem's lerp factor counts from Start.
            startTime = Time.time;

            // The four 2-by-5 quadrants go toward their nearest corners: rows 0-1 up, rows 2-3
            // down, columns 0-4 left, columns 5-9 right; the i*10+j indices need all 40 pieces
            // already in _tableList.
            ShiftItems(0, 0, 2, 5, OffsetDirection.upLeft);
            ShiftItems(0, 5, 2, 5, OffsetDirection.upRight);
            ShiftItems(2, 0, 2, 5, OffsetDirection.downLeft);
            ShiftItems(2, 5, 2, 5, OffsetDirection.downRight);

            CalculatePath();

            _isAnimtaionEnabled = true;
        }

        /// <summary>
        /// animate movement
        /// </summary>
        void Animate()
        {
            if (_isAnimtaionEnabled == false)
            {
                return;
            }

            // Pieces move only while the game state is started; other unpaused states leave them
            // where they are.
            if (GameController.GetInstance().State == GameController.GameStates.started)
            {
                for (int i = 0; i < _tableList.Count; i++)
                {
                    MoveItem(_tableList[i].item, _journeyList[i], _startPositionList[i].transform.position, i);
                }
            }
        }

        /// <summary>
        /// shift items
        /// </summary>
        /// <param name="startRow"></param>
        /// <param name="startCoulumn"></param>
        /// <param name="countRow"></param>
        /// <param name="countColumn"></param>
        /// <param name="direction"></param>
        private void ShiftItems(int startRow, int startCoulumn, int countRow, int countColumn, OffsetDirection direction)
        {
            // Walks rows startRow to startRow+countRow-1 and the columns likewise, moving each
            // piece 9 units in x and y by direction; for upLeft, a piece at (-10.82, 1.67) goes to
            // (-19.82, 10.67).
            for (int i = startRow; i < startRow + countRow; i++)
            {
                for (int j = startCoulumn; j < startCoulumn + countColumn; j++)
                {
                    switch (direction)
                    {
                        case OffsetDirection.upLeft:
                            _tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position = new Vector3(_tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position.x - Constant.tableItemOffsetX, _tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position.y + Constant.tableItemOffsetY,
                                                                                _tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position.z);
                            break;
                        case OffsetDirection.upRight:
                            _tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position = new Vector3(_tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position.x + Constant.tableItemOffsetX, _tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position.y + Constant.tableItemOffsetY,
                                                                                _tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position.z);
                            break;
                        case OffsetDirection.downLeft:
                            _tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position = new Vector3(_tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position.x - Constant.tableItemOffsetX, _tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position.y - Constant.tableItemOffsetY,
                                                                                _tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position.z);
                            break;
                        case OffsetDirection.downRight:
                            _tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position = new Vector3(_tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position.x + Constant.tableItemOffsetX, _tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position.y - Constant.tableItemOffsetY,
                                                                                _tableList[(i * Constant.numberOfColumnsTable) + j].item.transform.position.z);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private void RotateObject(List<GameObject> objectsToRotate)
        {
            if (_rotateTableObject)
            {
                // Pre-increment: the flag turns off on the 40th call, but that frame still rotates
                // and grows, so exactly 40 steps run, giving 40 × -9 = -360 degrees, one full
                // turn, and 40 × 0.05 = 2.0 of added scale.
                if (++_rotationCount >= rotationMaxCount)
                {
                    _rotateTableObject = false;
                    _rotationCount = 0;
                }

                for (int i = 0; i < objectsToRotate.Count; i++)
                {
                    // Unity's overloaded == reports destroyed objects as null, so pieces destroyed
                    // by OnTableReady are skipped.
                    if (objectsToRotate[i] != null)
                    {
                        objectsToRotate[i].transform.localScale += new Vector3(_objectGrowingSpeed, _objectGrowingSpeed, 0.0f);
                        var rotateDegree = new Vector3(0.0f, 0.0f, _rotationSpeed);
                        objectsToRotate[i].transform.Rotate(rotateDegree);
                    }
                }
            }
        }

        private void GetRegeneratedItems()
        {
            // PredicateStartPoints always returns true, so this clears the list before refilling
            // it.
            _objectToRotate.RemoveAll(PredicateStartPoints);

            for (int i = 0; i < _model.RegeneratedIndexList.Count; i++)
            {
                // Row and column from the model map to the row-major index, so row 2 column 3 is
                // piece 23.
                _objectToRotate.Add(_tableList[(_model.RegeneratedIndexList[i].RowIndex * Constant.numberOfColumnsTable) +
                      _model.RegeneratedIndexList[i].ColumnIndex].item);
            }
        }

        private void MakeObjectsSmaller(List<GameObject> objectsToRotate)
        {
            for (int i = 0; i < objectsToRotate.Count; i++)
            {
                if (objectsToRotate[i] != null)
                {
                    // Subtracts the world scale from the local scale; when the parent chain has
                    // scale 1 the two match, leaving x and y at 0 for RotateObject to grow from,
                    // while z is unchanged.
                    objectsToRotate[i].transform.localScale -= new Vector3(objectsToRotate[i].transform.lossyScale.x,
                        objectsToRotate[i].transform.lossyScale.y, 0.0f);
                }
            }
        }
        #endregion

    }
}

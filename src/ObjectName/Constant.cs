/*
 * Shared constants for the game: method-name strings, scene object names, layout numbers for the
 * exercise panel and the table, operator codes, level counts, generation result codes and node
 * kinds.
 */
namespace ObjectName
{
    /// <summary>
    /// Holds only constants, static fields and nested enums, so nothing needs an instance.
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// Method names stored as strings, so renaming a target method must be mirrored here;
        /// TableView.OnTableReady matches functionOnTableReady.
        /// </summary>
        public const string functionOnPlay = "OnPlay";
        public const string functionStartLoadingLevel = "StartLoadingLevel";
        public const string functionOnAnswerApplied = "OnAnswerApplied";
        public const string functionOnSelected = "OnSelected";
        public const string functionOnTableReady = "OnTableReady";
        public const string functionOnExerciseReady = "OnExerciseReady";
        public const string functionOnRightAnswer = "OnRightAnswer";
        public const string functionOnWrongAnswer = "OnWrongAnswer";

        /// <summary>
        /// Names of scene objects; prompterView's value is EqualSign, the same as
        /// ObjectName.equalSign.
        /// </summary>
        public const string exerciseView = "ExerciseView";
        public const string prompterView = "EqualSign";
        public const string handView = "Hand";
        public const string exerciseObject = "ExersiceObject";
        public const string tableView = "TableView";
        public const string directionalLight = "Directional Light";

        public const string functionOnAnimateRightAnswer = "OnAnimateRightAnswer";
        public const string functionOnAnimateWrongAnswer = "OnAnimateWrongAnswer";
        public const string functionOnInitialize = "OnInitialize";
        public const string functionOnLeaving = "OnLeaving";
        public const string functionOnStopDrag = "OnStopDrag";
        public const string functionOnStartDrag = "OnSartDrag";
        public const string functionOnObjectDropped = "OnObjectDropped";
        public const string functionOnDragandDropFinished = "OnDragandDropFinished";
        public const string functionOnDragandDropStarted = "OnDragandDropStarted";
        public const string functionOnDragandDropInProgress = "OnDragandDropInProgress";
        public const string functionOnResetDragAndDrop = "OnResetDragAndDrop";
        public const string functionMoveBackDragableItem = "OnMoveBackDragableItem";
        public const string functionOnStartHint = "OnStartHint";
        public const string functionOnStartHandAnimation = "OnStartHandAnimation";
        public const string functionOnStopHandAnimation = "OnStopHandAnimation";
        public const string functionOnInstantiateExerciseItems = "OnInstantiateExerciseItems";
        public const string functionOnGameOver = "OnGameOver";
        public const string functionOnDragAnElement = "OnDragAnElement";
        public const string functionOnDroppedOnTheEgg = "OnDroppedOnTheEgg";
        public const string functionOnDroppedOnTheLeaf = "OnDroppedOnTheLeaf";
        public const string functionOnMoveBackTableItem = "OnMoveBackTableItem";
        public const string functionOnExerciseAnimationFinished = "OnExerciseAnimationFinished";
        public const string functionOnRightAnswerAnimationFinished = "OnRightAnswerAnimationFinished";
        public const string functionOnWrongAnswerAnimationFinished = "OnWrongAnswerAnimationFinished";
        public const string functionExerciseIsDrawn = "OnExerciseIsDrawn";
        public const string functionOnDeleteSelectedAnswersFromTable = "OnDeleteSelectedAnswersFromTable";
        public const string functionShowBanner = "ShowBanner";
        public const string functionHideBanner = "HideBanner";
        public const string functionShowInterstitial = "ShowInterstitial";
        public const string functionShowRewardedAd = "ShowRewardedAd";
        public const string functionRequestAds = "RequestAds";
        public const string functionReloadUnityAds = "ReloadUnityAds";

        public const int sizeIndexDifference = 1;

        /// <summary>
        /// Design resolution; aspectRatio is 711 / 400 = 1.7775.
        /// </summary>
        public const float nominalScreenWidth = 711.0f;
        public const float nominalScreenHeight = 400.0f;
        public const float aspectRatio = nominalScreenWidth / nominalScreenHeight;

        public const int maxNumberOfLevels = 54;
        public const string exerciseObjectName = "ExerciseObject";
        public const string tableObjectName = "TableObject";
        public const int numberOfExerciseItems = 8;
        /// <summary>
        /// 4 rows by 10 columns make the 40 pieces TableView creates and indexes as row*10+column.
        /// </summary>
        public const int numberOfRowsTable = 4;
        public const int numberOfColumnsTable = 10;
        public const float allItemsZ = 0.0f;
        /// <summary>
        /// The same 0.25 gap TableView adds between cells horizontally; verticalGap below has the
        /// same value for rows.
        /// </summary>
        public const float horizontalGap = .25f;
        public const float exercisePanelX = -10.82f;
        public const float exercisePanelY = 4.32f;
        public const float exercisePanelUpperY = 8.0f;
        public const float exercisePanelLowerY = 3.2f;
        public const float wrongAnswerY = -8.0f;
        /// <summary>
        /// Table origin at x -10.82 and y 1.67, the top-left cell position used in
        /// TableView.Create.
        /// </summary>
        public const float tableX = exercisePanelX;
        public const float tableY = 1.67f;
        /// <summary>
        /// Diagonal distance TableView.ShiftItems pushes each quadrant out before the fly-in.
        /// </summary>
        public const float tableItemOffsetY = 9.0f;
        public const float tableItemOffsetX = 9.0f;
        /// <summary>
        /// Operator codes 0 to 3 index operationString, so operationDivideValue 3 gives "/";
        /// maxOperationCount equals the highest code.
        /// </summary>
        public const int maxOperationCount = 3;
        public const int operationPlusValue = 0;
        public const int operationMinusValue = 1;
        public const int operationMultiplyValue = 2;
        public const int operationDivideValue = 3;

        public const int prorityLevelOne = 1;
        public const int prorityLevelTwo = 2;
        public const int prorityLevelThree = 3;
        public const float verticalGap = .25f;

        /// <summary>
        /// The order must stay plus, minus, multiply, divide to match the codes above; these
        /// symbols are the cases TableView.AdjustOperationFont handles.
        /// </summary>
        public static string[] operationString = { "+", "-", "*", "/" };
        public static string notEqualSign = "≠";
        public static string equalSign = "=";

        /// <summary>
        /// Matches the single entry in ResourceName.positiveSounds and negativeSounds.
        /// </summary>
        public const int numberOfaudioClips = 1;

        public const int minExerciseSize = 4;

        /// <summary>
        /// Three operand ranges; the operandRage constants 0 to 2 below cover the same count.
        /// </summary>
        public enum RangeType { rangeType1to9, rangeType1020, rangeType10to99 };

        public const int operandRageBasicType = 0;
        public const int operandRageSecondType = 1;
        public const int operandRageThirdType = 2;

        public const int minimumCountOfExercises = 15;
        /// <summary>
        /// Level counts per complexity; maxNumberOfLevels, 54, equals the largest of them.
        /// </summary>
        public const int numberOfEasyLevels = 54;
        public const int numberOfNormalLevels = 54;
        public const int numberOfEntertainmentLevels = 27;
        public const int numberOfHardLevels = 27;
        public const int minimumNumberOfExercisesInSurvival = 30;

        /// <summary>
        /// Failure codes 1, 2 and 4 are distinct bits, so combined failures such as 1 | 4 = 5 can
        /// still be told apart; 0 means success.
        /// </summary>
        public const int expressionGeneratedSuccessfully = 0;
        public const int expressionGeneratedFailedforNegative = 1;
        public const int expressionGeneratedFailedforDivide = 2;
        public const int expressionGeneratedFailedforMultiply = 4;

        /// <summary>
        /// TableView picks a bird material for operand, a spear material for operation, and leaves
        /// equalSign and answer with the prefab material.
        /// </summary>
        public enum ExerciseNodeType { operand, operation, equalSign, answer };
        /// <summary>
        /// Only one animation kind exists, so every SimpleObject animation field holds rotation.
        /// </summary>
        public enum ItemAnimationType { rotation };
    }
}

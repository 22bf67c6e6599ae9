/*
 * Lets the player choose the settings for a survival round: which operand ranges, which arithmetic
 * operations, and how many unknowns. Operand ranges and operations are each kept as an int bit
 * mask built from the OperandRange and Operations enums; the unknowns are a plain count from 1 to
 * 3. OnInitialize loads all three from the profile manager and falls back to defaults if any of
 * them is zero. Each button click edits one value and then calls the matching Update method, which
 * redraws the selected and normal sprites. Play hands all three values to the game controller
 * before loading the game scene.
 */
using UnityEngine;
using GameControl;
using ObjectName;
using UnityEngine.UI;
using Profile;
using UnityEngine.SceneManagement;

namespace Menu
{
    public class SurvivalMenu : MonoBehaviour
    {
        #region public events

        /// <summary>
        /// OnButtonClick compares its int argument against these members' positions, so reordering
        /// them changes what each button does.
        /// </summary>
        public enum ButtonsID
        {
            button_1_9, button_10_90, button_1_99,
            buttonOneUnknown, buttonTwoUnknowns,
            buttonPlus, buttonMinus, buttonMultiplication, buttonDivison,
            buttonPlay, buttonReset, buttonSettings, buttonThreeUnknowns, buttonMainMenu
        }
        /// <summary>
        /// Single-bit flags combined with | in _selectedOperandRange: 1 is 1–9, 2 is 10–90 and 4 is
        /// 1–99.
        /// </summary>
        public enum OperandRange
        {
            op_1_9 = 1 << 0,
            op_10_90 = 1 << 1,
            op_1_99 = 1 << 2
        }
        /// <summary>
        /// Also single-bit flags, stored together in _selectedOperationRange. Plus and minus
        /// together make 3.
        /// </summary>
        public enum Operations
        {
            plus = 1, minus = 2, multiply = 4, divide = 8
        }
        public Color textColorNormal;
        public Color textColorHover;
        public Button operandRange_1_9;
        public Button operandRange_10_90;
        public Button operandRange_1_99;
        public Button operationPlus;
        public Button operationMinus;
        public Button operationMultiply;
        public Button operationDivide;
        public Button oneUnknown;
        public Button twoUnknowns;
        public Button threeUnknowns;
        /// <summary>
        /// Bit mask of Operations. The click handlers keep it from reaching 0 by falling back to
        /// plus.
        /// </summary>
        private int _selectedOperationRange;
        /// <summary>
        /// Count of unknowns, from 1 to 3. UpdateUnknowns leaves the buttons' sprites unchanged for
        /// any other value.
        /// </summary>
        private int _selectedNumberOfUnknowns;

        /// <summary>
        /// Starts as the 1–9 flag. OnInitialize replaces it with the profile value or the default.
        /// </summary>
        private int _selectedOperandRange = 1;
        private ProfileManager _profileManager;
        public void OnButtonClick(int buttonID)
        {

            switch (buttonID)
            {
                case (int)ButtonsID.button_1_9:
                    // OR only sets the bit, so this button can switch 1–9 on but never off.
                    _selectedOperandRange = _selectedOperandRange | (int)OperandRange.op_1_9;
                    UpdateOperandRange();
                    break;
                case (int)ButtonsID.button_10_90:

                    // If 1–99 is on alongside 10–90, turning 10–90 off clears both: 7 ^ 6 = 1.
                    // Otherwise only 10–90 toggles, so 1 becomes 3 and 3 becomes 1.
                    if ((_selectedOperandRange & (int)OperandRange.op_1_99) != 0 && (_selectedOperandRange & (int)OperandRange.op_10_90) != 0)
                    {
                        _selectedOperandRange = _selectedOperandRange ^ ((int)OperandRange.op_10_90 | (int)OperandRange.op_1_99);
                    }
                    else
                    {
                        _selectedOperandRange = _selectedOperandRange ^ (int)OperandRange.op_10_90;
                    }
                    UpdateOperandRange();
                    break;
                case (int)ButtonsID.button_1_99:
                    // With 10–90 already on, only 1–99 toggles (3 becomes 7, 7 becomes 3).
                    // Otherwise both bits flip, so 1 becomes 7. From these states, 1–99 never
                    // comes on without 10–90.
                    if ((_selectedOperandRange & (int)OperandRange.op_10_90) != 0)
                    {
                        _selectedOperandRange = _selectedOperandRange ^ (int)OperandRange.op_1_99;
                    }
                    else
                    {
                        _selectedOperandRange = _selectedOperandRange ^ ((int)OperandRange.op_10_90 | (int)OperandRange.op_1_99);
                    }
                    UpdateOperandRange();

                    break;
                case (int)ButtonsID.buttonOneUnknown:
                    _selectedNumberOfUnknowns = 1;
                    UpdateUnknowns();
                    break;
                case (int)ButtonsID.buttonTwoUnknowns:
                    _selectedNumberOfUnknowns = 2;
                    UpdateUnknowns();
                    break;
                case (int)ButtonsID.buttonThreeUnknowns:
                    _selectedNumberOfUnknowns = 3;
                    UpdateUnknowns();
                    break;
                case (int)ButtonsID.buttonPlus:
                    // Example: 3 (plus and minus) becomes 2. But 1 (plus alone) becomes 0 and the
                    // guard puts plus back, so the last operation cannot be deselected.
                    _selectedOperationRange ^= (int)Operations.plus;
                    if (_selectedOperationRange == 0) { _selectedOperationRange |= (int)Operations.plus; }
                    UpdateOperationRange();
                    break;
                case (int)ButtonsID.buttonMinus:
                    _selectedOperationRange ^= (int)Operations.minus;
                    // The fallback is plus, not minus: with only minus selected (2), a click gives
                    // 0 and then 1, switching to plus.
                    if (_selectedOperationRange == 0) { _selectedOperationRange |= (int)Operations.plus; }
                    UpdateOperationRange();
                    break;
                case (int)ButtonsID.buttonMultiplication:
                    // Mirrors the operand rule. Turning multiply off while divide is on clears
                    // both; with only those two set, 12 ^ 12 = 0 and the guard then restores plus.
                    // Otherwise multiply alone toggles.
                    if ((_selectedOperationRange & (int)Operations.divide) != 0 && (_selectedOperationRange & (int)Operations.multiply) != 0)
                    {
                        _selectedOperationRange ^= ((int)Operations.divide | (int)Operations.multiply);
                    }
                    else
                    {
                        _selectedOperationRange ^= (int)Operations.multiply;
                    }
                    if (_selectedOperationRange == 0) { _selectedOperationRange |= (int)Operations.plus; }
                    UpdateOperationRange();
                    break;
                case (int)ButtonsID.buttonDivison:
                    // No zero guard is needed. If multiply is on, only divide toggles and multiply
                    // stays set; otherwise both bits flip and multiply comes on. From 1, a click
                    // gives 13, adding multiply together with divide.
                    if ((_selectedOperationRange & (int)Operations.multiply) != 0)
                    {
                        _selectedOperationRange ^= (int)Operations.divide;
                    }
                    else
                    {
                        _selectedOperationRange ^= ((int)Operations.multiply | (int)Operations.divide);
                    }
                    UpdateOperationRange();
                    break;
                case (int)ButtonsID.buttonPlay:
                    // The configuration is stored before the scene load starts. LoadSceneAsync
                    // returns at once, so OnPlay runs before the TrainBrain scene has finished
                    // loading.
                    GameController.GetInstance().SetSurvivalConfiguration(_selectedOperandRange, _selectedOperationRange, _selectedNumberOfUnknowns);
                    SceneManager.LoadSceneAsync("TrainBrain");
                    GameController.GetInstance().OnPlay();
                    break;
                case (int)ButtonsID.buttonReset:
                    // Defaults are 1–9, plus and minus (3), and one unknown. These are the same
                    // values OnInitialize falls back to.
                    _selectedOperandRange = (int)OperandRange.op_1_9;
                    _selectedOperationRange = (int)Operations.plus | (int)Operations.minus;
                    _selectedNumberOfUnknowns = 1;
                    UpdateOperandRange();
                    UpdateOperationRange();
                    UpdateUnknowns();
                    break;
                case (int)ButtonsID.buttonSettings:
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.settingsMenu);
                    break;
                case (int)ButtonsID.buttonMainMenu:
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.mainMenu);
                    break;
            }
        }

        public void OnInitialize()
        {
            // Overwrites all three selections from the profile on every call, discarding any
            // choices from earlier visits that were not played.
            _profileManager = GameController.GetInstance().profileManager;

            _selectedOperandRange = _profileManager.GetOperandRangeInSurvival();
            _selectedOperationRange = _profileManager.GetOperationRangeInSurvival();
            _selectedNumberOfUnknowns = _profileManager.GetNumberOfUnknownsInSurvival();
            // A single zero resets all three values to the defaults, not only the one that was
            // zero.
            if ((
               _selectedOperandRange == 0 ||
               _selectedOperationRange == 0 ||
              _selectedNumberOfUnknowns == 0))
            {
                _selectedOperandRange = (int)OperandRange.op_1_9;
                _selectedOperationRange = (int)Operations.plus | (int)Operations.minus;
                _selectedNumberOfUnknowns = 1;

            }
            // All three redraws run because every selection may have changed.
            UpdateOperandRange();
            UpdateOperationRange();
            UpdateUnknowns();
        }

        public void OnLeaving()
        {
        }

        public void OnButtonPointerEnter(Text text)
        {
            text.color = textColorHover;
        }
        public void OnButtonPointerExit(Text text)
        {
            text.color = textColorNormal;
        }

        #endregion
        #region menu control

        /// <summary>
        /// Each range button shows its selected sprite when its bit is set and its normal sprite
        /// otherwise. Nothing here enforces the pairing of 1–99 with 10–90.
        /// </summary>
        private void UpdateOperandRange()
        {
            if ((_selectedOperandRange & (int)OperandRange.op_1_9) != 0)
            {
                operandRange_1_9.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeSelected1_9);
            }
            else
            {
                operandRange_1_9.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeNormal1_9);
            }

            if ((_selectedOperandRange & (int)OperandRange.op_10_90) != 0)
            {
                operandRange_10_90.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeSelected10_90);
            }
            else
            {
                operandRange_10_90.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeNormal10_90);
            }
            if ((_selectedOperandRange & (int)OperandRange.op_1_99) != 0)
            {
                operandRange_1_99.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeSelected1_99);
            }
            else
            {
                operandRange_1_99.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeNormal1_99);
            }
        }
        /// <summary>
        /// Uses the same per-bit test for the four operations, which all share one pair of selected
        /// and normal sprites.
        /// </summary>
        private void UpdateOperationRange()
        {
            if ((_selectedOperationRange & (int)Operations.plus) != 0)
            {
                operationPlus.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.oneSymbolSelected);
            }
            else
            {
                operationPlus.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.oneSymbolNormal);
            }

            if ((_selectedOperationRange & (int)Operations.minus) != 0)
            {
                operationMinus.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.oneSymbolSelected);
            }
            else
            {
                operationMinus.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.oneSymbolNormal);
            }
            if ((_selectedOperationRange & (int)Operations.multiply) != 0)
            {
                operationMultiply.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.oneSymbolSelected);
            }
            else
            {
                operationMultiply.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.oneSymbolNormal);
            }
            if ((_selectedOperationRange & (int)Operations.divide) != 0)
            {
                operationDivide.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.oneSymbolSelected);
            }
            else
            {
                operationDivide.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.oneSymbolNormal);
            }
        }
        /// <summary>
        /// Exactly one of the three buttons gets the selected sprite. They reuse the 1–99
        /// operand-range sprites.
        /// </summary>
        private void UpdateUnknowns()
        {
            switch (_selectedNumberOfUnknowns)
            {
                case 1:
                    oneUnknown.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeSelected1_99);
                    twoUnknowns.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeNormal1_99);
                    threeUnknowns.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeNormal1_99);
                    break;
                case 2:
                    twoUnknowns.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeSelected1_99);
                    oneUnknown.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeNormal1_99);
                    threeUnknowns.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeNormal1_99);
                    break;
                case 3:
                    threeUnknowns.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeSelected1_99);
                    oneUnknown.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeNormal1_99);
                    twoUnknowns.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.operandRangeNormal1_99);
                    break;
            }
        }
        #endregion
    }
}

/*
 * Shared layout helper for immediate-mode GUI menus. Derived classes call CalculatePositions to
 * center a grid of main-sized buttons and size the box around it, and DrawToolBar to draw a row of
 * items along the top-right edge that open menus through MenuNavigator. All measures are in the
 * nominal screen size from ObjectName.Constant, not in real pixels.
 */
using UnityEngine;

namespace Menu
{
    public class BaseMenu
    {
        protected const int fontSize = 30;
        protected const float horizontalGap = 3f;
        protected const float verticalGap = 12f;
        protected const int _left = 100;
        protected const int _top = 50;
        protected const float boxGap = 20f;
        protected float left;
        protected float top;
        protected float boxWidth;
        protected float boxHeight;
        protected GameObject gameController;
        protected Texture _background;
        protected Rect _backgroundRect;
        private GUIStyle _buttonGUIStyle;
        protected GUIStyle _rectangularButtonGUIStyle;
        protected float mainButtonWidth = 240f;
        protected float mainButtonHeight = 40f;

        // Use this for initialization
        public BaseMenu()
        {
        }

        public virtual void OnInitialize() { }
        public virtual void OnShow() { }

        //horizontalCount - number of buttons in one row
        //verticalCount - number of buttons in one column
        protected void CalculatePositions(int horizontalCount, int verticalCount)
        {
            // Example with one column of four buttons: the stack is 4*40 + 3*12 = 196 high and 240
            // wide, so top is (nominal height - 196)/2, boxWidth is 240 + 2*20 = 280 and boxHeight
            // is 196 + 3*20 = 256, giving the box one more gap vertically than horizontally.
            left = (ObjectName.Constant.nominalScreenWidth - (horizontalCount * mainButtonWidth + (horizontalCount - 1) * horizontalGap)) / 2f;
            top = (ObjectName.Constant.nominalScreenHeight - (verticalCount * mainButtonHeight + (verticalCount - 1) * verticalGap)) / 2f;

            boxWidth = (horizontalCount * mainButtonWidth + (horizontalCount - 1) * horizontalGap) + boxGap * 2;
            boxHeight = (verticalCount * mainButtonHeight + (verticalCount - 1) * verticalGap) + boxGap * 3;
        }

        protected void DrawToolBar()
        {
            // This must run inside OnGUI, since GUI.Button only draws and reports clicks there.
            // Items are laid right to left from the right edge: two buttons 60 wide and 32 high
            // (quarter width, 0.8 height) for settings and pause, 3 apart, then a 240-wide box
            // whose left edge sits 366 units in from the right edge.
            float x = ObjectName.Constant.nominalScreenWidth - mainButtonWidth * 0.25f;
            float y = 0;

            if (GUI.Button(new Rect(x, y, mainButtonWidth * 0.25f, mainButtonHeight * 0.8f), string.Empty))
            {
                MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.settingsMenu);
            }

            x -= (mainButtonWidth * 0.25f + horizontalGap);
            if (GUI.Button(new Rect(x, y, mainButtonWidth * 0.25f, mainButtonHeight * 0.8f), string.Empty))
            {
                MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.pauseMenu);
            }

            x -= (mainButtonWidth + horizontalGap);
            GUI.Box(new Rect(x, y, mainButtonWidth, mainButtonHeight * 0.8f), "Level-5");
        }

        protected void NewGame()
        {
            return;
        }
    }
}

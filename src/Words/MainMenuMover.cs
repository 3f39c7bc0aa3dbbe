/*
 * Button mover that sets MenuPanel's bottom offset to the Y it inherits from ButtonMover, leaving
 * the left offset unchanged.
 */
using System;
using UnityEngine;

namespace Words
{
    public class MainMenuMover : ButtonMover
    {
        public RectTransform MenuPanel;

        protected override void MoveToNewPosition(object sender, EventArgs e)
        {
            MenuPanel.offsetMin = new Vector2(MenuPanel.offsetMin.x, Y);
        }
    }
}

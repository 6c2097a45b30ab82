/*
 * A toolbar of toggle buttons that act as one exclusive group: one button for a random field value
 * and one per value chip from 12 down to 2, with no chip for 7. Each button reports to the toolbar
 * itself through IButtonEvent. Selected turns every other button off and sets SelectionMode, and
 * for chips it also sets SelectionValue. Deselected falls back to FieldSelection once no button is
 * toggled. Both raise OnSelectionModeChanged so listeners can reread the two public fields.
 */
using System;
using GarraLia.Rendering;
using GarraLia.Model;
using GarraLia.Content;

namespace GarraLia.Controls.GUI
{
    public class ValueChipToolbarControl : StackContainerControl, IButtonEvent
    {
        public event EventHandler<EventArgs> OnSelectionModeChanged;

        private Sprite _background;

        /// <summary>
        /// Mode in effect while no button is toggled. Deselected returns to it when the last toggle
        /// is cleared.
        /// </summary>
        public SelectionModes SelectionMode = SelectionModes.FieldSelection;

        /// <summary>
        /// Last chosen chip value. It starts at 2 and is kept when the mode goes back to
        /// FieldSelection.
        /// </summary>
        public int SelectionValue = 2;

        public ValueChipToolbarControl(string id)
            : base(id)
        {
            _background = ContentMgr.GetSprite("toolchoicebar");
            if (_background != null)
                this.Size = new Vector2(_background.RealWidth, _background.RealHeight); //setzt die Größe des Containers!

            Padding.X = 40;

            CreateToggleButton("btn_randomfieldvalue", "btn_randomfieldvalue", Locale.Get("valuechiptoolbar.button.tooltip.randomfieldvalue"));
            // No button is created for 7, which matches FieldVisual never drawing a value chip for
            // 7.
            CreateToggleButton("btn_valuechip12", "btn_valuechip12", Locale.Get("valuechiptoolbar.button.tooltip.value", 12));
            CreateToggleButton("btn_valuechip11", "btn_valuechip11", Locale.Get("valuechiptoolbar.button.tooltip.value", 11));
            CreateToggleButton("btn_valuechip10", "btn_valuechip10", Locale.Get("valuechiptoolbar.button.tooltip.value", 10));
            CreateToggleButton("btn_valuechip09", "btn_valuechip09", Locale.Get("valuechiptoolbar.button.tooltip.value", 9));
            CreateToggleButton("btn_valuechip08", "btn_valuechip08", Locale.Get("valuechiptoolbar.button.tooltip.value", 8));
            CreateToggleButton("btn_valuechip06", "btn_valuechip06", Locale.Get("valuechiptoolbar.button.tooltip.value", 6));
            CreateToggleButton("btn_valuechip05", "btn_valuechip05", Locale.Get("valuechiptoolbar.button.tooltip.value", 5));
            CreateToggleButton("btn_valuechip04", "btn_valuechip04", Locale.Get("valuechiptoolbar.button.tooltip.value", 4));
            CreateToggleButton("btn_valuechip03", "btn_valuechip03", Locale.Get("valuechiptoolbar.button.tooltip.value", 3));
            CreateToggleButton("btn_valuechip02", "btn_valuechip02", Locale.Get("valuechiptoolbar.button.tooltip.value", 2));
        }

        public override void DrawThis()
        {
            // The background is drawn before base.DrawThis so the child buttons appear over it.
            Vector2 pos = GetScreenPosition();

            if (_background != null)
                RenderContext.GetContext().DrawImage(_background, pos.X, pos.Y);

            base.DrawThis();
        }

        private void CreateToggleButton(string id, string sprite, string tooltip)
        {
            // The toolbar is passed as the event sink, so the buttons' Selected and Deselected
            // calls land in the methods below.
            var button = new ButtonControl(id, sprite, this);
            button.horizontalAlignment = HorizontalAlignment.Right;
            button.verticalAlignment = VerticalAlignment.Bottom;
            button.ToggleButton = true;
            button.Tooltip = tooltip;
            // Moves the tooltip 10 pixels further up from the button's default tooltip offset.
            button.TooltipOffset += new Vector2(0, -10);

            AddChild(button);
        }

        public void Clicked(string buttonId)
        {
        }

        public void Selected(string buttonId)
        {
            // Keeps at most one button toggled by turning off every other button that is on.
            foreach (var c in this.Childrens)
            {
                var button = c as ButtonControl;
                if (button != null && button.Id != buttonId && button.ToggleState == true)
                    button.ToggleState = false;
            }

            if (buttonId == "btn_randomfieldvalue")
            {
                SelectionMode = SelectionModes.Random_FieldValue;
            }
            // Substring(13) drops the 13-character prefix "btn_valuechip". For example,
            // "btn_valuechip09" leaves "09", which parses to 9.
            if (buttonId.StartsWith("btn_valuechip"))
            {
                SelectionMode = SelectionModes.FieldValueSelection;

                var valueString = buttonId.Substring(13);
                SelectionValue = int.Parse(valueString);
            }

            // Raised after any selection, including an id that matches neither branch above.
            if (OnSelectionModeChanged != null)
                OnSelectionModeChanged(this, EventArgs.Empty);
        }

        public void Deselected(string buttonId)
        {
            // If another button is still toggled, the mode it set is kept and no event is raised.
            foreach (var c in this.Childrens)
            {
                var button = c as ButtonControl;
                if (button != null && button.Id != buttonId && button.ToggleState == true)
                    return;
            }
            
            // No toggle is left on, so the mode reverts while SelectionValue keeps its last value.
            SelectionMode = SelectionModes.FieldSelection;

            if (OnSelectionModeChanged != null)
                OnSelectionModeChanged(this, EventArgs.Empty);

        }
    }
}

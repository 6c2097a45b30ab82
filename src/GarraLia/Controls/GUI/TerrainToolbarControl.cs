/*
 * Runs a terrain toolbar whose toggle buttons each pick one terrain type, or random or fog
 * placement, for map editing. The constructor loads a background sprite, sizes the control from it
 * and adds the buttons. The IButtonEvent callbacks keep at most one button toggled and store the
 * chosen mode in SelectionMode. They then raise OnSelectionModeChanged so listeners can read the
 * new mode.
 */
using System;
using GarraLia.Content;
using GarraLia.Rendering;
using GarraLia.Model;

namespace GarraLia.Controls.GUI
{
    public class TerrainToolbarControl : StackContainerControl, IButtonEvent
    {
        /// <summary>
        /// Carries no data, so handlers must read SelectionMode; it fires after every Selected
        /// call, and after Deselected only when the mode is reset.
        /// </summary>
        public event EventHandler<EventArgs> OnSelectionModeChanged;

        private Sprite _background;
        /// <summary>
        /// Starts as FieldSelection, the same value Deselected restores once no button is toggled.
        /// </summary>
        public SelectionModes SelectionMode = SelectionModes.FieldSelection;

        public TerrainToolbarControl(String id) : base(id)
        {
            _background = ContentMgr.GetSprite("toolchoicebar");
            // If the sprite is missing, Size keeps whatever the base constructor set and nothing
            // is drawn behind the buttons.
            if (_background != null)
            {
                this.Size = new Vector2(_background.RealWidth, _background.RealHeight);
            }

            Padding.X = 40;

            // Each id also serves as the sprite name, and it must match a string tested in
            // Selected or the button never changes SelectionMode.
            CreateToggleButton("btn_randomfieldtype", "btn_randomfieldtype", Locale.Get("terraintoolbar.button.tooltip.randomfieldtype"));
            CreateToggleButton("btn_field_fog", "btn_field_fog", Locale.Get("terraintoolbar.button.tooltip.fog"));
            CreateToggleButton("btn_field_water", "btn_field_water", Locale.Get("terraintoolbar.button.tooltip.water"));
            CreateToggleButton("btn_field_goldriver", "btn_field_goldriver", Locale.Get("terraintoolbar.button.tooltip.goldriver"));
            CreateToggleButton("btn_field_mountain", "btn_field_mountain", Locale.Get("terraintoolbar.button.tooltip.mountain"));
            CreateToggleButton("btn_field_desert", "btn_field_desert", Locale.Get("terraintoolbar.button.tooltip.desert"));
            CreateToggleButton("btn_field_wood", "btn_field_wood", Locale.Get("terraintoolbar.button.tooltip.wood"));
            CreateToggleButton("btn_field_farmland", "btn_field_farmland", Locale.Get("terraintoolbar.button.tooltip.farmland"));
            CreateToggleButton("btn_field_hill", "btn_field_hill", Locale.Get("terraintoolbar.button.tooltip.hill"));
            CreateToggleButton("btn_field_grassland", "btn_field_grassland", Locale.Get("terraintoolbar.button.tooltip.grassland"));
        }

        public override void DrawThis()
        {
            var pos = this.GetScreenPosition();

            if (_background != null)
            {                
                // Drawn before base.DrawThis, so anything the base draws lands on top of the
                // background.
                RenderContext.GetContext().DrawImage(_background, pos.X, pos.Y);
            }

            base.DrawThis();
        }

        private void CreateToggleButton(String id, String sprite, String tooltip)
        {
            var button = new ButtonControl(id, sprite, this, HorizontalAlignment.None, VerticalAlignment.None);
            button.horizontalAlignment = HorizontalAlignment.Right;
            button.verticalAlignment = VerticalAlignment.Bottom;
            button.ToggleButton = true;
            button.Tooltip = tooltip;
            // Adds to the button's existing offset instead of replacing it, shifting it by -10 on
            // Y.
            button.TooltipOffset += new Vector2(0, -10);
            AddChild(button);
        }

        /// <summary>
        /// Left empty: mode changes come only from Selected and Deselected.
        /// </summary>
        public void Clicked(String buttonId)
        {            
        }

        public void Selected(String buttonId)
        {
            // Untoggles every other toggled button so at most one stays on, like a radio group.
            foreach (BaseControl control in Childrens)
            {
                var btn = control as ButtonControl;
                if (btn != null && btn.Id != buttonId && btn.ToggleState == true)
                {
                    btn.ToggleState = false;
                }
            }

            // An id not listed below leaves SelectionMode unchanged, yet the event is still
            // raised.
            if (buttonId == "btn_field_grassland")
            {
                this.SelectionMode = SelectionModes.Grassland;
            }
            else if (buttonId == "btn_field_hill")
            {
                this.SelectionMode = SelectionModes.Hill;
            }
            else if (buttonId == "btn_field_goldriver")
            {
                this.SelectionMode = SelectionModes.Goldriver;
            }
            else if (buttonId == "btn_field_desert")
            {
                this.SelectionMode = SelectionModes.Desert;
            }
            else if (buttonId == "btn_field_farmland")
            {
                this.SelectionMode = SelectionModes.Farmland;
            }
            else if (buttonId == "btn_field_fog")
            {
                this.SelectionMode = SelectionModes.FogPlacement;
            }
            else if (buttonId == "btn_field_water")
            {
                this.SelectionMode = SelectionModes.Water;
            }
            else if (buttonId == "btn_field_wood")
            {
                this.SelectionMode = SelectionModes.Wood;
            }
            else if (buttonId == "btn_randomfieldtype")
            {
                this.SelectionMode = SelectionModes.Random;
            }
            else if (buttonId == "btn_field_mountain")
            {
                this.SelectionMode = SelectionModes.Mountain;
            }

            if (OnSelectionModeChanged != null)
                OnSelectionModeChanged(this, EventArgs.Empty);
        }

        public void Deselected(String buttonId)
        {
            // Resets only when no other button is still toggled. For example, if the hill button's
            // Deselected arrives while the water button is on, the method returns early and the
            // mode stays Water.
            foreach (BaseControl control in Childrens)
            {
                var btn = control as ButtonControl;
                if (btn != null && btn.Id != buttonId && btn.ToggleState == true)
                {
                    return;
                }
            }

            // Falls back to plain field selection when no terrain tool is active.
            this.SelectionMode = SelectionModes.FieldSelection;

            if (OnSelectionModeChanged != null)
                OnSelectionModeChanged(this, EventArgs.Empty);
        }
    }
}

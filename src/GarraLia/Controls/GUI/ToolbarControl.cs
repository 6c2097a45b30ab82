/*
 * Draws a toolbar background and holds five toggle buttons, acting as their listener so that
 * selecting one button turns the others off. When a button reports Selected, the toolbar sets
 * every other selected button's ToggleState to false. Each of those calls comes back through
 * Deselected before the event for the newly chosen button is raised. Deselection raises events
 * only for the terrain and value chip buttons. The constructor takes Size from the background
 * sprite when that sprite exists.
 */
using System;
using GarraLia.Rendering;
using GarraLia.Model;
using GarraLia.Content;

namespace GarraLia.Controls.GUI
{
	public class ToolbarControl : StackContainerControl, IButtonEvent
	{
		public event EventHandler<EventArgs> OnFieldSelectSelected;
		public event EventHandler<EventArgs> OnIslandSelectSelected;
		public event EventHandler<EventArgs> OnRobberSelectSelected;
		public event EventHandler<EventArgs> OnTreasureSelectSelected;
		public event EventHandler<EventArgs> OnTerrainToolsSelected;
		public event EventHandler<EventArgs> OnTerrainToolsDeselected;
		public event EventHandler<EventArgs> OnValueChipToolsSelected;
		public event EventHandler<EventArgs> OnValueChipToolsDeselected;

		private Sprite _background;
		public ToolbarControl(string id) :
			base(id)
		{
			_background = ContentMgr.GetSprite("toolbar");
			if (_background != null)
			{
				Size = new Vector2(_background.RealWidth, _background.RealHeight);

			}

			// The first argument is the id matched in Selected and Deselected. The second is the
			// sprite prefix, which differs from the id for the value chip and island buttons.
			this.CreateToggleButton("btn_treasure", "btn_treasure", Locale.Get("toolbar.button.tooltip.treasure"));
			this.CreateToggleButton("btn_valuechip", "btn_valuechips", Locale.Get("toolbar.button.tooltip.valuechip"));
			this.CreateToggleButton("btn_terrain", "btn_terrain", Locale.Get("toolbar.button.tooltip.terrain"));
			this.CreateToggleButton("btn_select_island", "btn_selectregion", Locale.Get("toolbar.button.tooltip.selectisland"));
			this.CreateToggleButton("btn_select", "btn_select", Locale.Get("toolbar.button.tooltip.select"));
		}
		public override void DrawThis()
		{
			Vector2 position = GetScreenPosition();
			if (_background != null)
			{
				// The background is drawn 50 pixels below the control's screen position, before
				// the base drawing, so anything the base draws lands over it.
				RenderContext.GetContext().DrawImage(_background, position.X, position.Y + 50);
			}
			base.DrawThis();
		}
		private void CreateToggleButton(string id, string sprite, string tooltip)
		{
			ButtonControl button = new ButtonControl(id, sprite, this, HorizontalAlignment.None, VerticalAlignment.None);
			// This replaces the None passed to the constructor just above.
			button.verticalAlignment = VerticalAlignment.Bottom;
			button.ToggleButton = true;
			button.Tooltip = tooltip;
			// The constructor starts TooltipOffset at zero, so this leaves it at (20, -10).
			button.TooltipOffset += new Vector2(20, -10);
			AddChild(button);
		}
		#region IButtonEvent implementation

		/// <summary>
		/// Left empty because every button here is a toggle button, and MouseUp calls Clicked only
		/// for non-toggle buttons.
		/// </summary>
		public void Clicked(string buttonId)
		{
		
		}

		public void Selected(string buttonId)
		{
			//all toggle button need to be unselected we dont need double click functions
			foreach (var child in this.Childrens)
			{
				var button = child as ButtonControl;
				if (button != null)
				{
					// The button just selected is skipped, and only buttons that are on get turned
					// off, so Deselected fires once for each button that was actually on.
					if (button.Id != buttonId)
					{
						if (button.ToggleState)
						{
							button.ToggleState = false;
						}
					}
				}
		
			}

			if (buttonId == "btn_select" && OnFieldSelectSelected != null)
			{
				OnFieldSelectSelected(this, EventArgs.Empty);
			}
			if (buttonId == "btn_select_island" && OnIslandSelectSelected != null)
			{
				OnIslandSelectSelected(this, EventArgs.Empty);
			}
			if (buttonId == "btn_robber" && OnRobberSelectSelected != null)
			{
				OnRobberSelectSelected(this, EventArgs.Empty);
			}
			if (buttonId == "btn_treasure" && OnTreasureSelectSelected != null)
			{
				OnTreasureSelectSelected(this, EventArgs.Empty);
			}
			if (buttonId == "btn_terrain" && OnTerrainToolsSelected != null)
			{
				OnTerrainToolsSelected(this, EventArgs.Empty);
			}
			if (buttonId == "btn_valuechip" && OnValueChipToolsSelected != null)
			{
				OnValueChipToolsSelected(this, EventArgs.Empty);
			}
		}
		
		/// <summary>
		/// Only the terrain and value chip ids raise events here; any other id does nothing.
		/// </summary>
		public void Deselected(string buttonId)
		{
			if (buttonId == "btn_terrain" && OnTerrainToolsDeselected != null)
			{
				OnTerrainToolsDeselected(this, EventArgs.Empty);
			}
			if (buttonId == "btn_valuechip" && OnValueChipToolsDeselected != null)
			{
				OnValueChipToolsDeselected(this, EventArgs.Empty);
			}

		}

		#endregion
	}
}

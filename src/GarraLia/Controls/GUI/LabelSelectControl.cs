/*
 * Builds a labelled row: a label sized to the given width plus, depending on the type, one
 * trailing control placed against the right edge (a type selector with arrow or sign buttons, a
 * rotator, or a toggle button used as a checkbox), while LabelOnly adds nothing. Events from that
 * child are raised again with this control as sender. For the checkbox, the control passes itself
 * to the button as its IButtonEvent handler, so the button's Selected and Deselected calls update
 * Checked and raise OnCheckedChange.
 */
using GarraLia.Model;
using System;
using System.Collections.Generic;

namespace GarraLia.Controls.GUI
{
	public class LabelSelectControl : ContainerControl, IButtonEvent
	{
		public enum LabelSelectTypes
		{
			LabelOnly,
			Rotate,
			Arrow,
			Sign,
			Checkbox,
		}

		public event EventHandler<EventArgs> OnSelectedChanged;
		public event EventHandler<EventArgs> OnRotateLeft;
		public event EventHandler<EventArgs> OnRotateRight;
		public event EventHandler<EventArgs> OnCheckedChange;

		public int SelectedId { get;  set; }
		public bool Checked { get; set; }

		/// <summary>
		/// Passed to the type selector and rotator constructors; their resulting Size.X, not this
		/// value, is what positions them.
		/// </summary>
		private int space = 70;
		LabelControl label;
		TypeSelectControl typeSelectControl;
		RotateControl rotateControl;
		ButtonControl checkButton;

		public LabelSelectControl(string id, string text, int size, LabelSelectTypes type, List<TypeSelectControl.TypeDefinition> inputForTypeSelect = null, int? initialState = null): base(id)
		{
			label = new LabelControl(id + "_label", text, HorizontalAlignment.None, VerticalAlignment.None);
			label.verticalAlignment = VerticalAlignment.Center;
			AddChild(label);
			// Height comes from the label; the width is then replaced by the requested row width.
			Size = label.Size;
			Size.X = size;

			switch(type)
			{
				case LabelSelectTypes.Arrow:
				case LabelSelectTypes.Sign:
					typeSelectControl = new TypeSelectControl(id + "_typeSelect", space, inputForTypeSelect, type == LabelSelectTypes.Arrow ? TypeSelectControl.ButtonTypes.Arrow : TypeSelectControl.ButtonTypes.Signs, initialState);
					// Right-aligns the selector, e.g. size 300 with a 70-wide selector gives X =
					// 230.
					typeSelectControl.Position.X = size - typeSelectControl.Size.X;
					typeSelectControl.OnSelectedChanged += typeSelectControl_OnSelectedChanged;
					AddChild(typeSelectControl);
					break;
				case LabelSelectTypes.Rotate:
					rotateControl = new RotateControl(id + "_rotator", space);
					rotateControl.Position.X = size - rotateControl.Size.X;
					rotateControl.OnRotateLeft += rotateControl_OnRotateLeft;
					rotateControl.OnRotateRight += rotateControl_OnRotateRight;
					AddChild(rotateControl);
					break;
				case LabelSelectTypes.Checkbox:
					checkButton = new ButtonControl(id + "_checkbtn", "RadioBtn", this);
					checkButton.Position.X = size - checkButton.Size.X;
					checkButton.ToggleButton = true;
					// A nonzero initial state starts the button toggled on; null leaves the
					// button's own default.
					if(initialState != null)
						checkButton.ToggleState = initialState.Value != 0;
					AddChild(checkButton);
					break;
			}
		}

		void typeSelectControl_OnSelectedChanged(object sender, EventArgs e)
		{
			// Copied before raising the event so handlers reading SelectedId already see the new
			// choice.
			SelectedId = typeSelectControl.SelectedId;

			if(OnSelectedChanged != null)
				OnSelectedChanged(this, EventArgs.Empty);
		}

		void rotateControl_OnRotateRight(object sender, EventArgs e)
		{
			if(OnRotateRight != null)
				OnRotateRight(this, EventArgs.Empty);
		}

		void rotateControl_OnRotateLeft(object sender, EventArgs e)
		{
			if(OnRotateLeft != null)
				OnRotateLeft(this, EventArgs.Empty);
		}

		public void Clicked(string buttonId)
		{

		}

		public void Selected(string buttonId)
		{
			Checked = true;
			if(OnCheckedChange != null)
				OnCheckedChange(this, EventArgs.Empty);
		}

		public void Deselected(string buttonId)
		{
			Checked = false;
			if(OnCheckedChange != null)
				OnCheckedChange(this, EventArgs.Empty);
		}
	}
}

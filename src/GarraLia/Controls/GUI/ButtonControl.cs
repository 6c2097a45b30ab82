/*
 * Draws a GUI button using one of five sprites, loaded by adding a suffix to a name prefix, and
 * reports clicks or toggle changes to an optional listener. The mouse and hover handlers change
 * `_state`, and DrawThis reads it to pick the sprite, with Disabled taking priority over every
 * state. A toggle button flips its toggle state on MouseUp through SetToggleState, which sets
 * Selected or Normal and calls the listener's Selected or Deselected. A plain button calls Clicked
 * instead. Leaving the button with the mouse restores Selected or Normal from the toggle state.
 */
using GarraLia.Controls;
using GarraLia.Rendering;
using GarraLia.Content;
using GarraLia.Model;

namespace GarraLia.Controls.GUI
{
	public class ButtonControl : BaseControl
	{
		/// <summary>
		/// Each value chooses the matching sprite in DrawThis.
		/// </summary>
		public enum ButtonStates : int
		{
			Normal,
			Hovered,
			Pressed,
			Selected,
		};

		public bool ToggleButton
		{
			get;
			set;
		}
		public bool Disabled
		{
			get;
			set;
		}

		private bool _toggleState;
		/// <summary>
		/// The setter goes through SetToggleState, so setting the state from code also notifies the
		/// listener, even when the value does not change.
		/// </summary>
		public bool ToggleState
		{
			get
			{
				return _toggleState;
			}
			set
			{
				SetToggleState(value);
			}
		}
		private void SetToggleState(bool value)
		{
			_toggleState = value;
			if (_toggleState)
			{
				_state = ButtonStates.Selected;
				if (_listener != null)
				{
					_listener.Selected(Id);
				}
			}
			else
			{
				_state = ButtonStates.Normal;
				if (_listener != null)
				{
					_listener.Deselected(Id);
				}
			}
			
		}
		private ButtonStates _state;

		private Sprite _spriteNormal;
		private Sprite _spritePressed;
		private Sprite _spriteHovered;
		private Sprite _spriteSelected;
		private Sprite _spriteDisabled;
		private bool _isHovered;
		private IButtonEvent _listener;
		public string Tooltip
		{
			get;
			set;
		}
		public Vector2 TooltipOffset
		{
			get;
			set;
		}
		public ButtonControl(string id, string sprite_prefix, IButtonEvent listener = null, HorizontalAlignment horAlignment = HorizontalAlignment.None, VerticalAlignment vertAlignment = VerticalAlignment.None) :
			base(id)
		{
			// Sprite names are the prefix plus a suffix, so the prefix "btn_select" loads
			// "btn_select_n". A missing sprite leaves its field null, and DrawThis draws nothing
			// while the button is in that state.
			_spriteNormal = ContentMgr.GetSprite(sprite_prefix + "_n");
			_spritePressed = ContentMgr.GetSprite(sprite_prefix + "_p");
			_spriteHovered = ContentMgr.GetSprite(sprite_prefix + "_h");
			_spriteSelected = ContentMgr.GetSprite(sprite_prefix + "_s");
			_spriteDisabled = ContentMgr.GetSprite(sprite_prefix + "_d");

			Disabled = false;
			ToggleButton = false;

			// Only the normal sprite sets Size. Without it, Size keeps whatever the base
			// constructor gave it.
			if (_spriteNormal != null)
			{
				Size = new Vector2(_spriteNormal.RealWidth, _spriteNormal.RealHeight);
			}

			horizontalAlignment = horAlignment;
			verticalAlignment = vertAlignment;


			_listener = listener;

			Tooltip = "";
			TooltipOffset = Vector2.Zero;
		}
		public override void DrawThis()
		{
			Vector2 position = GetScreenPosition();
			Rectangle rect = new Rectangle(position, Size);
			
			Sprite spriteToRender = null;
			// Disabled wins over `_state`, so a disabled button shows the disabled sprite even
			// while pressed or hovered.
			if (Disabled)
			{
				spriteToRender = _spriteDisabled;
			}
			else
			{
				switch (_state)
				{
					case ButtonStates.Normal:
						{
							spriteToRender = _spriteNormal;
						}
						break;
					case ButtonStates.Hovered:
						{
							spriteToRender = _spriteHovered;
						}
						break;
					case ButtonStates.Pressed:
						{
							spriteToRender = _spritePressed;
						}
						break;
					case ButtonStates.Selected:
						{
							spriteToRender = _spriteSelected;
						}
						break;
				}
			}
			
			if (spriteToRender != null)
			{
				if (spriteToRender != null)
				{
					RenderContext.GetContext().DrawImage(spriteToRender, position.X, position.Y);
				}
				position += spriteToRender.RealWidth;
			}
			
		}
		public override void HoverIn()
		{
			// A tooltip is queued only when the text is non-empty, at the screen position moved by
			// TooltipOffset.
			if(Tooltip.Length > 0)
			{
				Vector2 tooltipPosition = GetScreenPosition();
				tooltipPosition += TooltipOffset;
				RenderContext.GetContext().QueueTooltip((int)tooltipPosition.X, (int)tooltipPosition.Y, Tooltip);
			}
			
			_isHovered = true;
			_state = ButtonStates.Hovered;
		}
		public override void HoverOut()
		{
			_isHovered = false;
			// A toggle button goes back to Selected or Normal to match its toggle state; a plain
			// button always goes back to Normal.
			if (ToggleButton)
			{	
				if (_toggleState)
				{
					_state = ButtonStates.Selected;
				}
				else
				{

					_state = ButtonStates.Normal;
				}
			}
			else
			{
				_state = ButtonStates.Normal;
			}

			if (Tooltip.Length > 0)
			{
				RenderContext.GetContext().DismissTooltip();
			}
		}
		public override bool MouseMove(Vector2 position)
		{
			// Returns false while the button is disabled.
			return !Disabled;
		}
		public override bool MouseDown(Vector2 position)
		{
			if (Tooltip.Length > 0)
			{
				RenderContext.GetContext().DismissTooltip();
			}

			// This is set even when the button is disabled, but DrawThis still shows the disabled
			// sprite.
			_state = ButtonStates.Pressed;
			return !Disabled;
		}
		public override bool MouseUp(Vector2 position)
		{
			if (Disabled)
			{
				return false;
			}
			if (ToggleButton)
			{
				// The toggle path sets Selected or Normal and does not restore Hovered, even when
				// the cursor is still over the button.
				this.SetToggleState(!_toggleState);
				
		
				return true;
			}
			else
			{
				if (_listener != null)
				{
					_listener.Clicked(Id);
				}
				// A plain button goes back to Hovered if the cursor is still over it, and
				// otherwise to Normal.
				if (_isHovered)
				{
					_state = ButtonStates.Hovered;
				}
				else
				{
					_state = ButtonStates.Normal;
				}

				return !Disabled;
			}
		}
	}
}

/*
 * Implements TextboxBase on Gtk by keeping a single-line Entry and a multi-line TextView in one
 * Fixed container and showing only the one that matches the Multiline mode. Text and size are
 * written to both widgets, while text and visibility are read from the active one, so switching
 * modes keeps the content. The Fixed is only put into the parent Layout by SetPosition, so a
 * position must be set before the box appears; Destroy takes it out again.
 */
using System;
using System.Collections.Generic;
using GarraLia.Model;
using Gtk;

namespace GarraLia.Rendering
{
	public class TextboxGtk : TextboxBase
	{
		/// <summary>
		/// Shared across instances; each constructor takes the current value as its Id and
		/// increments it.
		/// </summary>
		private static int _nextId = 0;
		public int Id { get; private set; } 

		Layout _parentContainer;
		Fixed _ownContainer;
		TextView _textView;
		Entry _entry;

		private bool _multiline;

		private Vector2 _position = Vector2.Zero;
		private Vector2 _size = Vector2.Zero;

		public TextboxGtk(int x, int y, int width, int height, Layout container)
		{
			Rc.ParseString(".entry {background-color: #d7d4d4; color: #ff00ea;font: Comic Sans 12;}");
			Id = _nextId++;
			_parentContainer = container;
			_ownContainer = new Fixed();

			_entry = new Entry();
			_entry.TruncateMultiline = false;
			_entry.Show();
			_ownContainer.Add(_entry);

			_textView = new TextView();
			_textView.WrapMode = WrapMode.Word;
			_textView.ExposeEvent += _textView_ExposeEvent;
			_textView.SetFlag(WidgetFlags.CanFocus);
			_ownContainer.Add(_textView);

			_ownContainer.Show();
		}

		void _textView_ExposeEvent(object o, ExposeEventArgs args)
		{
			// Returning false lets Gtk's default drawing of the TextView go on.
			args.RetVal = false;
		}

		void _entry_StyleSet(object o, StyleSetArgs args)
		{
			Entry entry = o as Entry;

			entry.ModifierStyle.Data.Add("background-color", "#00000");
		}



		public override void Destroy()
		{
			_entry.Hide();
			_textView.Hide();
			// The widgets are only hidden and detached with their container, not destroyed.
			_parentContainer.Remove(_ownContainer);
		}



		protected override void SetText(string text)
		{
			// Both widgets get the text so that either mode shows it after a switch.
			if(_entry != null)
			{
				_entry.Text = text;
			}
			if(_textView != null)
			{
				_textView.Buffer.Text = text;
			}
		}

		protected override string GetText()
		{
			// Reads from the widget of the current mode; with neither widget present the result is
			// an empty string.
			if(Multiline && _textView != null)
			{
				return _textView.Buffer.Text;
			}
			else if(_entry != null)
			{
				return _entry.Text;
			}
			return "";
		}

		protected override void SetIsPasswordField(bool value)
		{
			if(_entry != null)
			{
				_entry.Visibility = !value;
			}
		}

		protected override bool GetIsPasswordField()
		{
			return false;
		}

		/// <summary>
		/// The newly shown widget takes over the text and the visibility of the one before.
		/// </summary>
		protected override void SetMultiline(bool multiline)
		{
			// Captured before _multiline changes, since GetText and GetVisible pick their widget
			// by the Multiline mode.
			string text = GetText();
			bool visible = GetVisible();
			_multiline = multiline;
			if(multiline)
			{
				_entry.Hide();
				_textView.Visible = visible;
			}
			else
			{
				_entry.Visible = visible;
				_textView.Hide();
			}
			SetText(text);
		}

		protected override bool GetMultiline()
		{
			return _multiline;
		}



		protected override void SetPosition(Vector2 position)
		{
			// Gtk only puts a widget that has no parent, so an earlier placement is removed first;
			// on the first call nothing matches and the loop just ends.
			foreach(Gtk.Widget widget in _parentContainer.Children)
			{
				if(widget == _ownContainer)
				{
					_parentContainer.Remove(_ownContainer);
					break;
				}
			}
			_position = position;
			// Coordinates are truncated to whole pixels, e.g. 10.7 becomes 10.
			_parentContainer.Put(_ownContainer, (int)position.X, (int)position.Y);
		}

		protected override Vector2 GetPosition()
		{
			return _position;
		}

		protected override void SetSize(Vector2 size)
		{
			_size = size;
			if(_entry != null)
			{
				_entry.SetSizeRequest((int)size.X, (int)size.Y);
			}
			if(_textView != null)
			{
				_textView.SetSizeRequest((int)size.X, (int)size.Y);
			}

			// The Fixed gets the same size request so it does not clip either widget.
			_ownContainer.SetSizeRequest((int)size.X, (int)size.Y);
		}

		protected override Vector2 GetSize()
		{
			return _size;
		}

		/// <summary>
		/// Only the widget of the current mode is touched; the other stays as SetMultiline left it.
		/// </summary>
		protected override void SetVisible(bool visible)
		{
			if(_entry != null)
			{
				if(!Multiline)
					_entry.Visible = visible;
			}
			if(_textView != null)
			{
				if(Multiline)
					_textView.Visible = visible;
			}
		}

		protected override bool GetVisible()
		{
			if(_entry != null)
			{
				if(!Multiline)
					return _entry.Visible;
			}
			if(_textView != null)
			{
				if(Multiline)
					return _textView.Visible;
			}
			return false;
		}

		protected override void SetEditable(bool editable)
		{
			// Applied to both widgets, but read back from the Entry alone.
			_entry.IsEditable = editable;
			_textView.Editable = editable;
		}

		protected override bool GetEditable()
		{
			return _entry.IsEditable;
		}

	}
}

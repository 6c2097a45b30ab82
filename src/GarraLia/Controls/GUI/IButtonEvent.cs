namespace GarraLia.Controls.GUI
{
	/// <summary>
	/// Buttons call back into this listener using their string Id.
	/// </summary>
	public interface IButtonEvent
	{
		//event should fire when the mouse is released on a non toggable button
		void Clicked(string buttonId);
		//only to fire for toggable buttons when selected state
		void Selected(string buttonId);
		//only to fire for toggable buttons when non selected state
		void Deselected(string buttonId);
	}
}

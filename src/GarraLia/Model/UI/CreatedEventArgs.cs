/*
 * Event data carrying a newly created element together with its parent, both fixed at
 * construction.
 */
using System;

namespace GarraLia.Model.UI
{
	public class CreatedEventArgs<C, P> : EventArgs
	{
		public C CreatedElement { get; private set; }
		public P ParentElement { get; private set; }

		public CreatedEventArgs(C createdElement, P parentElement)
		{
			CreatedElement = createdElement;
			ParentElement = parentElement;
		}
	}
}

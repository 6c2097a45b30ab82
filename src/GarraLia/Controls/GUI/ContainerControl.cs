using System;

using GarraLia.Model;
using GarraLia.Rendering;

namespace GarraLia.Controls.GUI
{
    /// <summary>
    /// Container für andere Controls.
    /// </summary>
    public class ContainerControl : BaseControl
    {
        /// <summary>
        /// When true, the size set from outside is kept and never recalculated from the children.
        /// </summary>
        public bool FixedSize;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="id">Eindeutige ID des Controls</param>
        public ContainerControl(String id) : base(id)
        {
        }

        public override void DrawThis()
        {
        }

        /// <summary>
        /// Fügt ein BaseControl als Kind Elment hinzu
        /// </summary>
        /// <param name="control">Das Kind Element</param>
        public override void AddChild(BaseControl control)
        {
            base.AddChild(control);
            this.UpdateSize();
        }

        /// <summary>
        /// Entfernt ein BaseControl wieder aus den Kindern
        /// </summary>
        /// <param name="control">Das Kind Element</param>
        public override void RemoveChild(BaseControl control)
        {
            base.RemoveChild(control);
            this.UpdateSize();
        }

        /// <summary>
        /// Entfernt alle Kinder.
        /// </summary>
        public override void ClearChilds()
        {
            base.ClearChilds();
            this.UpdateSize();
        }

        ///<summary>
        /// Berechnet die Größe des SContainers aus der Bounding-Box aller Childs.
        ///</summary>
        protected virtual void UpdateSize()
        {
            if (FixedSize)
            {
                return;
            }
            // Size grows to the farthest right and bottom edge of the children, measured from this
            // container's origin, e.g. a child at 20,10 with size 50,30 gives 70,40.
            Vector2 newSize = Vector2.Zero;
            foreach (BaseControl bc in this.Childrens)
            {
                Vector2 relPos = bc.GetScreenPosition();
                // Children are measured relative to the container, so the container's own screen
                // offset does not enlarge it.
                relPos = relPos - this.GetScreenPosition();
                relPos = relPos + bc.Size;
                if (newSize.X < relPos.X)
                {
                    newSize.X = relPos.X;
                }
                if (newSize.Y < relPos.Y)
                {
                    newSize.Y = relPos.Y;
                }
            }
            Size = newSize;
        }
    }
}

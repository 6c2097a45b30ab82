using System;
using GarraLia.Model;

namespace GarraLia.Controls.GUI
{
    /// <summary>
    /// Speichert Kinder und ordnet sie auf einem beschränkten Bereich automatisch an.
    /// </summary>
    public class StackContainerControl:ContainerControl
    {
        /// <summary>
        /// Abstand des gesamten StackContainer zu den Kindern
        /// </summary>
        public Vector2 Padding = Vector2.Zero;

        /// <summary>
        /// Abstand zwischen den Kindern per [element]-Eigenschaftsbezeichnung
        /// </summary>
        public Vector2 ElementMargin = Vector2.Zero;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="id">Eindeutige ID des Controls</param>
        public StackContainerControl(String id) : base(id)
        {
        }

        /// <summary>
        /// Elemente werden ausgerichtet und Layout wird neu berechnet.
        /// </summary>
        /// <param name="control"></param>
        public override void AddChild(BaseControl control)
        {
            // The layout is recalculated with each added child.
            base.AddChild(control);
            this.CalculateChildPositions();
        }

        /// <summary>
        /// Elemente werden ausgerichtet und Layout wird neu berechnet.
        /// </summary>
        /// <param name="control"></param>
        public override void RemoveChild(BaseControl control)
        {
            base.RemoveChild(control);
            this.CalculateChildPositions();
        }

        /// <summary>
        /// Entfernt alle Kinder.
        /// </summary>
        public override void ClearChilds()
        {
            base.ClearChilds();
            this.CalculateChildPositions();
        }

        private void CalculateChildPositions()
        {
            // Nothing to lay out when there are no children.
            if (this.Childrens.Count == 0)
            {
                return;
            }

            float x = this.Padding.X;
            float y = this.Padding.Y;
            float maxSize = 0;

            foreach (BaseControl bc in this.Childrens)
            {
                // A child that would go past the width starts a new row below the tallest child of
                // the current row.
                if (x + bc.Size.X > Size.X)
                {
                    // New rows start at Padding.X, like the first row.
                    x = this.Padding.X;
                    y += maxSize + ElementMargin.Y;
                    maxSize = 0;
                }
                bc.Position = new Vector2(x, y);

                // Row height is the tallest child so far, e.g. heights 20 and 35 move the next row
                // down by 35 plus the margin.
                maxSize =(bc.Size.Y > maxSize ? bc.Size.Y : maxSize);
                x += bc.Size.X + ElementMargin.X;
            }
        }

        public override void Resize(Vector2 size)
        {
            base.Resize(size);
            this.CalculateChildPositions();
        }

        /// <summary>
        /// Empty on purpose: the stack keeps the size given through Resize, which the wrap layout
        /// depends on.
        /// </summary>
        protected override void UpdateSize()
        {
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

using GarraLia.Rendering;
using GarraLia.Model;

namespace GarraLia.Controls.GUI
{
    /// <summary>
    /// BaseClass für alle GUI Elemente im Editor.
    /// Stellt Grundlegendes Verhalten für alle Elemente sowie 
    /// Verschachtlungsmöglichkeiten bereit
    /// </summary>
    public abstract class BaseControl
    {
        #region protected attributes

        /// <summary>
        /// Liste der Child-Controls die dem Control untergeordnet sind
        /// </summary>
        protected List<BaseControl> Childrens = new List<BaseControl>();

        #endregion

        public VerticalAlignment verticalAlignment;
        public HorizontalAlignment horizontalAlignment;

        #region public attributes

        /// <summary>
        /// Position des Controls in seinem Einflussbereich
        /// </summary>
        public Vector2 Position = Vector2.Zero;

        /// <summary>
        /// Größe des Controls
        /// </summary>
        public Vector2 Size = Vector2.Zero;

        /// <summary>
        /// Das Übergeordnete Control, kann auch null sein.
        /// </summary>
        public BaseControl Parent;

        /// <summary>
        /// Child currently under the cursor; mouse down and up go only to this child, so they need
        /// a prior MouseMove.
        /// </summary>
        private BaseControl _hoveredControl;

        /// <summary>
        /// Eindeutige ID des Controls
        /// </summary>
        public string Id { get; private set; }
        #endregion

        #region drawing aufruf

        /// <summary>
        /// Helper Methode um das Control mit seinen Childs zu Zeichnen.
        /// </summary>
        public void Draw()
        {
            // A hidden control draws neither itself nor its children.
            if (!Visible)
            {
                return;
            }
            DrawThis();

            // Children draw in list order, so later children appear on top of earlier ones.
            foreach (BaseControl c in Childrens)
            {
                c.Draw();
            }
        }

        public void DrawThisDebug()
        {
        }

        #endregion

        /// <summary>
        /// Gibt an ob ein GUIElement für Eingaben registriert und gerendert wird.
        /// </summary>
        public virtual bool Visible { get { return _visible; } set { _visible = value; OnVisibilityChanged(); } }

        /// <summary>
        /// Instanzvariante für die interne Repräsentation von [Visible]
        /// </summary>
        private bool _visible = true;

        
        /// <summary>
        /// Zeichnet das Control.
        /// </summary>
        public abstract void DrawThis();

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="id"></param>
        public BaseControl(String id)
        {
            // Goes through the setter, which calls the virtual OnVisibilityChanged while a
            // subclass is still being constructed.
            this.Visible = true;
            this.Id = id;
        }

        /// <summary>
        /// Fügt ein BaseControl als Kind Elment hinzu
        /// </summary>
        /// <param name="control">Das Kind Element</param>
        public virtual void AddChild(BaseControl control)
        {
            // A control can have only one parent; adding one that already has a parent is ignored
            // silently.
            if (!Childrens.Contains(control) && control.Parent == null)
            {
                this.Childrens.Add(control);
                control.Parent = this;
                control.OnAddedAsChild();
                // Children added after the parent was initialized are initialized right away.
                if (this._initialized)
                {
                    control.Initialize();
                }
            }
        }

        /// <summary>
        /// Entfernt ein BaseControl wieder aus den Kindern
        /// </summary>
        /// <param name="control">Das Kind Element</param>
        public virtual void RemoveChild(BaseControl control)
        {
            if (Childrens.Contains(control))
            {
                Childrens.Remove(control);
            }
            // Parent is cleared and OnRemovedAsChild runs even when the control was not a child of
            // this one.
            Release(control);
        }

        /// <summary>
        /// Detaches a control that is no longer a child, so it can be added again elsewhere and
        /// gets no more mouse presses through the hover reference.
        /// </summary>
        private void Release(BaseControl control)
        {
            if (object.ReferenceEquals(_hoveredControl, control))
            {
                _hoveredControl = null;
            }
            control.Parent = null;
            control.OnRemovedAsChild();
        }

        /// <summary>
        /// Entfernt alle Kinder.
        /// </summary>
        public virtual void ClearChilds()
        {
            foreach (BaseControl control in this.Childrens)
            {
                Release(control);
            }
            this.Childrens.Clear();
        }

        /// <summary>
        /// Liefert das Kind-Element mit der angegebenen [id]
        /// </summary>
        /// <param name="id">Die Eindeutige ID des Controls</param>
        /// <returns></returns>
        public BaseControl GetChild(String id)
        {
            foreach (BaseControl c in this.Childrens)
            {
                // Depth-first search: the first match in child order, including grandchildren, is
                // returned.
                if (c.Id == id)
                {
                    return c;
                }
                else
                {
                    BaseControl returnvalue = c.GetChild(id);
                    if (returnvalue != null)
                    {
                        return returnvalue;
                    }
                }
            }
            return null;
        }

        protected Vector2 GetAbsolutePosition()
        {
            return Vector2.Zero;
        }

        /// <summary>
        /// Gibt die Position des Controls in absoluten Koordinaten zurück.
        /// </summary>
        /// <returns></returns>
        public Vector2 GetScreenPosition()
        {
            // Screen coordinates, found by adding all parent offsets recursively.
            float x = 0;
            float y = 0;

            float parentX = Parent != null ? Parent.GetScreenPosition().X : 0;
            float parentY = Parent != null ? Parent.GetScreenPosition().Y : 0;

            float parentWidth = Parent != null ? Parent.Size.X : 0;
            float parentHeight = Parent != null ? Parent.Size.Y : 0;

            switch (horizontalAlignment)
            {
                case HorizontalAlignment.None:
                    x = parentX + Position.X;
                    break;
                case HorizontalAlignment.Left:
                    x = parentX + Position.X;
                    break;
                case HorizontalAlignment.Center:
                    x = parentX + (parentWidth / 2) - (this.Size.X / 2);
                    break;
                case HorizontalAlignment.Right:
                    // With right alignment Position.X is a distance from the right edge, e.g.
                    // parent width 800, size 30, Position.X 10 gives x = 760.
                    x = parentX + parentWidth - this.Size.X - Position.X;
                    break;
                default:
                    break;
            }
            switch (verticalAlignment)
            {
                case VerticalAlignment.None:
                    y = parentY + Position.Y;
                    break;
                case VerticalAlignment.Top:
                    y = parentY + Position.Y;
                    break;
                case VerticalAlignment.Center:
                    y = parentY + (parentHeight / 2) - (this.Size.Y / 2);
                    break;
                case VerticalAlignment.Bottom:
                    // With bottom alignment Position.Y is a distance from the bottom edge, the
                    // same way as right alignment.
                    y = parentY + parentHeight - this.Size.Y - Position.Y;
                    break;
                default:
                    break;
            }

            return new Vector2(x, y);
        }

        /// <summary>
        /// Kapselt das Oefters genutzte Event-Verhalten wenn der Cursor in den Bereich des Controls rutscht.
        /// </summary>
        public virtual void HoverIn()
        {
        }

        /// <summary>
        /// Kapselt das Oefters genutzte Event-Verhalten wenn der Cursor den Bereich des Controls verlässt.
        /// </summary>
        public virtual void HoverOut()
        {
            if (_hoveredControl != null)
            {
                _hoveredControl.HoverOut();
                _hoveredControl = null;
            }
        }

        /// <summary>
        /// Kapselt das Verhalten wenn die Mouse auf dem verfügbaren Display Space bewegt wird.
        /// </summary>
        /// <param name="position">Cursorposition relativ zum Display Space</param>
        /// <returns></returns>
        public virtual bool MouseMove(Vector2 position)
        {
            if (!Visible)
            {
                return false;
            }
            // Children are tested last-first, so the one drawn on top gets the cursor first.
            List<BaseControl> reversedChilds = new List<BaseControl>(this.Childrens);
            reversedChilds.Reverse();
            BaseControl elementFound = null;
            foreach (BaseControl bc in reversedChilds)
            {
                // Hidden children are also passed on, but their MouseMove returns false right
                // away, so they are never picked.
                if(!bc.Visible || bc.Contains(position))
                {
                    if(bc.MouseMove(position)){
                        elementFound = bc;
                        break;
                    }
                }
            }
            // When the hovered child changes the old one gets HoverOut, the new one HoverIn, and
            // the move counts as handled.
            if (!object.ReferenceEquals(_hoveredControl, elementFound))
            {
                if (_hoveredControl != null)
                {
                    _hoveredControl.HoverOut();
                }
                if (elementFound != null)
                {
                    elementFound.HoverIn();
                }
                _hoveredControl = elementFound;
                return true;
            }
            else
            {
                return (elementFound != null);
            }
        }

        /// <summary>
        /// Kapselt das Verhalten wenn die Mouse auf dem verfügbaren Display Space gedrückt wird.
        /// </summary>
        /// <param name="position">Cursorposition relativ zum Display Space</param>
        /// <returns></returns>
        public virtual bool MouseDown(Vector2 position)
        {
            if (!Visible)
            {
                return false;
            }
            if (_hoveredControl != null)
            {
                return _hoveredControl.MouseDown(position);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Kapselt das Verhalten wenn die Mouse auf dem verfügbaren Display Space losgelassen wird.
        /// </summary>
        /// <param name="position">Cursorposition relativ zum Display Space</param>
        /// <returns></returns>
        public virtual bool MouseUp(Vector2 position)
        {
            if (!Visible)
            {
                return false;
            }
            if (_hoveredControl != null)
            {
                return _hoveredControl.MouseUp(position);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gibt an ob die Position innerhalb des Controls oder mit seinen Childs zu überschneidung kommt.
        /// </summary>
        /// <param name="position">Cursorposition relativ zum Display Space</param>
        /// <returns></returns>
        public virtual bool Contains(Vector2 position)
        {
            if (!Visible)
            {
                return false;
            }
            // A point inside any child counts as inside, even if the child lies outside this
            // control's own rectangle.
            List<BaseControl> reversedChilds = new List<BaseControl>(this.Childrens);
            reversedChilds.Reverse();
            foreach (BaseControl bc in reversedChilds)
            {
                if (bc.Contains(position))
                {
                    return true;
                }
            }
            Vector2 screenPosition = this.GetScreenPosition();
            // The rectangle is truncated to whole pixels, e.g. position 10.7 is tested from pixel
            // 10.
            Rectangle boundingRect = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, (int)Size.X, (int)Size.Y);
            return boundingRect.Contains(position);
        }

        /// <summary>
        /// Setzt die Größe des Controls und benachrichtigt die Kinder über die Größenänderung.
        /// </summary>
        /// <param name="size"></param>
        public virtual void Resize(Vector2 size)
        {
            Size = size;
            // Children are not resized; they only get OnResized to redo their layout.
            this.OnResized();
        }

        /// <summary>
        /// Kapselt das Event was bei einer Resizekandidung ausgeführt wird.
        /// </summary>
        public virtual void OnResized()
        {
            foreach (BaseControl bc in this.Childrens)
            {
                bc.OnResized();
            }
        }

        /// <summary>
        /// Kapselt das Event das durch einen Parentknoten gefeuert wird.
        /// </summary>
        public virtual void OnAddedAsChild()
        {
        }

        /// <summary>
        /// kapselt ein für OnAddedAsChild genau gegenteiliges Verhalten.
        /// </summary>
        public virtual void OnRemovedAsChild()
        {
        }

        /// <summary>
        /// Gibt an ob der initiale Aufruf für das BaseControl bereits stattfand.
        /// </summary>
        private bool _initialized = false;

        /// <summary>
        /// Initialisiert das Control und ruft die Initialize()-Methode aller Kind-Elemente auf.
        /// </summary>
        public virtual void Initialize()
        {
            // Repeated calls do nothing.
            if (!this._initialized)
            {
                this._initialized = true;
                this.OnInitialize();
                foreach (BaseControl bc in this.Childrens)
                {
                    bc.Initialize();
                }
            }
        }

        /// <summary>
        /// Kapselt das Event das bei der Initialisierung gefeuert wird.
        /// </summary>
        public virtual void OnInitialize()
        {
        }

        public void Destroy()
        {
            // OnDestroyed runs for the parent before its children; the control is not removed from
            // its parent.
            this.OnDestroyed();
            foreach (BaseControl bc in this.Childrens)
            {
                bc.Destroy();
            }
        }

        public virtual void OnDestroyed()
        {
        }

        /// <summary>
        /// Kapselt das Event das bei einer Sichtbarkeitsänderung gefeuert wird. 
        /// </summary>
        protected virtual void OnVisibilityChanged()
        {
            // Visibility always propagates, so showing a parent shows children that had been
            // hidden on their own.
            foreach (BaseControl bc in this.Childrens)
            {
                bc.Visible = Visible;
            }
        }
    }
}

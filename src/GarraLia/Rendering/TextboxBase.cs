/*
 * Gives a text box a fixed set of properties whose getters and setters forward to abstract Get/Set
 * pairs, so a subclass supplies the actual widget and its storage. The base keeps no state of its
 * own. Reading a property returns whatever the subclass reports, and setting one takes effect only
 * as far as the subclass's setter applies it. Destroy is left entirely to the subclass.
 */
using GarraLia.Model;

namespace GarraLia.Rendering
{
    /// <summary>
    /// Instances come only from subclasses that implement all fourteen protected accessors plus
    /// Destroy.
    /// </summary>
    public abstract class TextboxBase
    {
            #region PUBLIC PROPERTIES

                public string Text
                {
                    get 
                    {
                        return GetText();
                    }
                    set 
                    {
                        SetText(value);
                    }
                }

                public Vector2 Position
                {
                    get
                    {
                        return GetPosition();
                    }
                    set
                    {
                        SetPosition(value);
                    }
                }

                public Vector2 Size
                {
                    get
                    {
                        return GetSize();
                    }
                    set
                    {
                        SetSize(value);
                    }
                }

                public bool PasswordField
                {
                    get
                    {
                        return GetIsPasswordField();
                    }
                    set
                    {
                        SetIsPasswordField(value);
                    }
                }

                public bool Multiline
                {
                    get
                    {
                        return GetMultiline();
                    }
                    set
                    {
                        SetMultiline(value);
                    }
                }

                public bool Visible
                {
                    get
                    {
                        return GetVisible();
                    }
                    set
                    {
                        SetVisible(value);
                    }
                }

                public bool Editable
                {
                    get
                    {
                        return GetEditable();
                    }
                    set
                    {
                        SetEditable(value);
                    }
                }

            #endregion

            #region ABSTRACT METHODS

                /// <summary>
                /// Each setter receives the value exactly as it was assigned to the public
                /// property, with no validation or null check in between, so a subclass must handle
                /// null text itself.
                /// </summary>
                protected abstract void SetText(string text);

                protected abstract string GetText();

                protected abstract void SetPosition(Vector2 position);

                protected abstract Vector2 GetPosition();

                protected abstract void SetSize(Vector2 size);

                protected abstract Vector2 GetSize();

                protected abstract void SetIsPasswordField(bool value);

                protected abstract bool GetIsPasswordField();

                protected abstract void SetMultiline(bool multiline);

                protected abstract bool GetMultiline();

                protected abstract void SetVisible(bool visible);

                protected abstract bool GetVisible();

                protected abstract void SetEditable(bool editable);

                protected abstract bool GetEditable();

                /// <summary>
                /// Unlike the protected accessors, Destroy is public, so owners call it directly,
                /// and this base never calls it.
                /// </summary>
                public abstract void Destroy();

            #endregion
    }
}

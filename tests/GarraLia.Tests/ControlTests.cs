/*
 * Unit tests for the GUI controls. They check where an aligned child counts as hit, how often
 * controls are initialized, what clearing children releases, and whether a password textbox hides
 * and shows its Gtk entry text. The password test reaches the private _textbox and _entry fields
 * by reflection.
 */
using System.Reflection;
using GarraLia.Controls.GUI;
using GarraLia.Model;
using Xunit;

namespace GarraLia.Tests
{
    public class ControlTests
    {
        /// <summary>
        /// A right- and bottom-aligned control measures its position from its parent's far edges;
        /// its right and bottom edges are outside it.
        /// </summary>
        [Fact]
        public void ContainsMeasuresAlignedControlsFromTheFarEdges()
        {
            ContainerControl parent = new ContainerControl("parent");
            parent.FixedSize = true;
            parent.Size = new Vector2(800, 600);
            ContainerControl child = new ContainerControl("child");
            child.FixedSize = true;
            child.Size = new Vector2(30, 20);
            child.Position = new Vector2(10, 5);
            child.horizontalAlignment = HorizontalAlignment.Right;
            child.verticalAlignment = VerticalAlignment.Bottom;
            parent.AddChild(child);

            // The child spans x 760 to 790 (800 - 10 - 30) and y 575 to 595 (600 - 5 - 20). Left
            // and top edges count as inside, so 760,575 hits, while x 790 and y 595 miss and x 759
            // lies just left of it.
            Assert.True(child.Contains(new Vector2(760, 575)));
            Assert.True(child.Contains(new Vector2(789.5f, 594.5f)));
            Assert.False(child.Contains(new Vector2(790, 580)));
            Assert.False(child.Contains(new Vector2(770, 595)));
            Assert.False(child.Contains(new Vector2(759, 580)));
        }

        /// <summary>
        /// A control is initialized once, also when it is added after its parent was, and the
        /// children of a cleared control can be added elsewhere.
        /// </summary>
        [Fact]
        public void ChildrenAreInitializedOnceAndReleasedWhenCleared()
        {
            Probe root = new Probe("root");
            root.Initialize();
            // The second call must not run OnInitialize again.
            root.Initialize();
            Assert.Equal(1, root.Inits);
            Probe late = new Probe("late");
            // Root is already initialized, so adding late initializes it at once.
            root.AddChild(late);
            Assert.Equal(1, late.Inits);

            root.ClearChilds();
            ContainerControl other = new ContainerControl("other");
            // After ClearChilds, late can join another parent, and its Parent then points there.
            other.AddChild(late);
            Assert.Same(other, late.Parent);
        }

        [Fact]
        public void PasswordTextboxShowsItsTextAgainWhenNoLongerAPassword()
        {
            // The shared editor view must exist before a textbox is created.
            Assert.NotNull(Editor.View);
            TextboxControl box = new TextboxControl("box", new Vector2(100, 20), false);
            // The private fields are read by reflection, so renaming _textbox or _entry breaks
            // this test at run time, not the build.
            object textbox = typeof(TextboxControl).GetField("_textbox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            Gtk.Entry entry = (Gtk.Entry)textbox.GetType().GetField("_entry", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(textbox);
            box.PasswordField = true;
            Assert.False(entry.Visibility);
            box.PasswordField = false;
            Assert.True(entry.Visibility);
        }

        /// <summary>
        /// Counts OnInitialize calls without calling the base method.
        /// </summary>
        private class Probe : ContainerControl
        {
            public int Inits;

            public Probe(string id) : base(id)
            {
            }

            public override void OnInitialize()
            {
                Inits++;
            }
        }
    }
}

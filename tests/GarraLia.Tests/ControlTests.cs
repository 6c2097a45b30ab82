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

            Assert.True(child.Contains(new Vector2(760, 575)));
            Assert.True(child.Contains(new Vector2(789.5f, 594.5f)));
            Assert.False(child.Contains(new Vector2(790, 580)));
            Assert.False(child.Contains(new Vector2(770, 595)));
            Assert.False(child.Contains(new Vector2(759, 580)));
        }
    }
}

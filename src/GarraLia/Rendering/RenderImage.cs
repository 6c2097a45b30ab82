/*
 * Loads one image file twice, once through Gtk.Image into a Gdk pixbuf and once through
 * System.Drawing, and keeps both in public fields.
 */
namespace GarraLia.Rendering
{
    public class RenderImage
    {
        public Gdk.Pixbuf InternalImage;
        public System.Drawing.Image GDIImage;

		public static RenderImage Load(string filename)
		{
			RenderImage image = new RenderImage();
			Gtk.Image gtkImage = new Gtk.Image(filename);
			image.InternalImage = gtkImage.Pixbuf;
			image.GDIImage = System.Drawing.Image.FromFile(filename);
			return image;
		}
    }
}

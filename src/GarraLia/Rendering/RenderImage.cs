namespace GarraLia.Rendering
{
    public class RenderImage
    {
        public Gdk.Pixbuf InternalImage;
        public System.Drawing.Image GDIImage;

		/// <summary>
		/// Decodes the file twice, once for GTK and once for System.Drawing.
		/// </summary>
		public static RenderImage Load(string filename)
		{
			RenderImage ri = new RenderImage();
			Gtk.Image OSXImage = new Gtk.Image(filename);
			ri.InternalImage = OSXImage.Pixbuf;
			ri.GDIImage = System.Drawing.Image.FromFile(filename);
			return ri;
		}
    }
}

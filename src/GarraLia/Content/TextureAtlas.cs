/*
 * Reads a texture atlas description from XML, loads the image it names, and prepares each listed
 * sprite to draw from that shared image. Load finds the directory, deserializes the XML attributes
 * into TextureAtlas and Sprite, then fills the non-serialized RectSrc and Image members that
 * drawing code reads.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace GarraLia.Content
{
	[Serializable]
	public class TextureAtlas
	{
		[XmlAttribute("imagePath")]
		public string ImagePath { get; set; }
		
		[XmlAttribute("width")]
		public int Width { get; set; }
		
		[XmlAttribute("height")]
		public int Height { get; set; }
		
		[XmlIgnore]
		public Rendering.RenderImage Image { get; private set; }
		
		[XmlElement("sprite")]
		public Sprite[] Sprites { get; set; }
		
		public static TextureAtlas Load(string path, string filename)
		{
			Console.WriteLine("Try to load texture atlas from : " + path);
			// A missing directory is retried once under the GarraLia/ prefix; if that also fails
			// the result is null, while a missing atlas or image file inside a found directory
			// throws FileNotFoundException.
			if (!Directory.Exists(path))
			{
				path = "GarraLia/" + path;
			}
			if (!Directory.Exists(path))
			{
				return null;
			}
		
			string filenameAtlas = path + "/" + filename;
			
			if (!File.Exists(filenameAtlas))
			{
				throw new FileNotFoundException();
			}
			
			TextureAtlas atlas = null;
			
			XmlSerializer serializer = new XmlSerializer(typeof(TextureAtlas));
			
			Console.WriteLine("Got here");
			using (StreamReader reader = new StreamReader(filenameAtlas))
			{
				atlas = (TextureAtlas)serializer.Deserialize(reader);
			}
			
			// ImagePath is relative to the atlas directory, e.g. directory ui and imagePath
			// sheet.png give ui/sheet.png.
			string filenameImage = path + "/" + atlas.ImagePath;
			if (!File.Exists(filenameImage))
			{
				throw new FileNotFoundException();
			}
			
			atlas.Image = Rendering.RenderImage.Load(filenameImage);
			
			// Each sprite gets the same image reference and a source rectangle built from x, y, w
			// and h.
			foreach (Sprite sprite in atlas.Sprites)
			{
				sprite.RectSrc = new Rendering.Rectangle(sprite.X, sprite.Y, sprite.Width, sprite.Height);
				sprite.Image = atlas.Image;
			}
			
			return atlas;
		}
		
	}
	
	[Serializable]
	public class Sprite
	{
		[XmlAttribute("n")]
		public string Name { get; set; }
		
		[XmlAttribute("x")]
		public int X { get; set; }
		[XmlAttribute("y")]
		public int Y { get; set; }
		[XmlAttribute("w")]
		public int Width { get; set; }
		[XmlAttribute("h")]
		public int Height { get; set; }
		
		[XmlAttribute("oX")]
		public int OffsetX { get; set; }
		[XmlAttribute("oY")]
		public int OffsetY { get; set; }
		[XmlAttribute("oW")]
		public int OriginalWidth { get; set; }
		[XmlAttribute("oH")]
		public int OriginalHeight { get; set; }
		
		[XmlIgnore]
		public int RealWidth
		{
			get
			{
				// An absent oW reads as zero and falls back to w: w=30 with no oW gives 30, while
				// oW=40 gives 40.
				if (OriginalWidth == 0)
				{
					return Width;
				}
				return OriginalWidth;
			}
		}
		
		[XmlIgnore]
		public int RealHeight
		{
			get
			{
				if (OriginalHeight == 0)
				{
					return Height;
				}
				return OriginalHeight;
			}
		}
		
		[XmlIgnore]
		public Rendering.Rectangle RectSrc { get; set; }
		
		[XmlIgnore]
		public Rendering.RenderImage Image { get; set; }
	}
}

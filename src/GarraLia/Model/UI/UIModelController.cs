/*
 * Holds one UI scene, edits it, and raises events so views can follow the changes. OnLoaded fires
 * after CreateEmpty or Load replaces Scene. OnCreatedLayer and OnCreatedControl fire after an item
 * has been added to its parent. Scene is null until CreateEmpty or Load runs, so Save needs one of
 * them to run first. Scenes are read from and written to files with protobuf-net.
 */
using System;
using System.IO;

using editor_ui_model;

using ProtoBuf;
namespace GarraLia.Model.UI
{
	public class UIModelController
	{
		public event EventHandler<EventArgs> OnLoaded;
		public event EventHandler<CreatedEventArgs<UILayer, UIScene>> OnCreatedLayer;
		public event EventHandler<CreatedEventArgs<UIControl, UILayer>> OnCreatedControl;
		public UIScene Scene { get; private set; }
		public void CreateEmpty()
		{
			Scene = new UIScene();
			CallOnLoaded();
		}
		public void CallOnLoaded()
		{
			if (OnLoaded != null)
			{
				OnLoaded(this, EventArgs.Empty);
			}
		}
		public void CreateLayer(UIScene scene, string name)
		{
			// A duplicate name is rejected before anything changes. The comparison is exact and
			// case-sensitive.
			foreach (var layer in scene.layers)
			{
				if (layer.layerName == name)
				{
					throw new Exception("Layer name already taken");
				}
			}
			UILayer newLayer = new UILayer();
			newLayer.position = new Position();
			// New layers start at (10, 10) with no alignment.
			newLayer.position.x = 10;
			newLayer.position.y = 10;
			newLayer.horizontalAlignment = EHorizontalAlignmentTypes.EHorizontalAlignmentType_None;
			newLayer.verticalAlignment = EVerticalAlignmentTypes.EVerticalAlignmentType_None;
			newLayer.layerName = name;
			scene.layers.Add(newLayer);
			CallOnCreatedLayer(newLayer, scene);
		}
		public void CallOnCreatedLayer(UILayer layer, UIScene scene)
		{
			if (OnCreatedLayer != null)
			{
				OnCreatedLayer(this, new CreatedEventArgs<UILayer, UIScene>(layer, scene));
			}
		}
		public void CreateImageControl(UILayer layer)
		{
			UIControl control = new UIControl();
			// New image controls start at the origin, 100 by 100, with an empty image name.
			control.imageName = "";
			control.position = new Position();
			control.position.x = 0;
			control.position.y = 0;
			control.size = new Size();
			control.size.width = 100;
			control.size.height = 100;
			control.type = EControlTypes.EControlType_Image;
			control.horizontalAlignment = EHorizontalAlignmentTypes.EHorizontalAlignmentType_None;
			control.verticalAlignment = EVerticalAlignmentTypes.EVerticalAlignmentType_None;
			layer.controls.Add(control);
			CallOnCreatedControl(control, layer);
		}
		public void  CallOnCreatedControl(UIControl control, UILayer layer)
		{
			if (OnCreatedControl != null)
			{
				OnCreatedControl(this, new CreatedEventArgs<UIControl, UILayer>(control, layer));
			}
		}
		public void Load(string filename)
		{
			if (!File.Exists(filename))
			{
				// A missing file throws before Scene is touched. Scene is also assigned only after
				// deserialization succeeds, so a failed load keeps the old scene and does not
				// raise OnLoaded.
				throw new FileNotFoundException(filename);
			}
			using (var stream = File.OpenRead(filename))
			{
				Scene = ProtoBuf.Serializer.Deserialize<UIScene>(stream);
			}
			CallOnLoaded();
		}
		public void Save(string filename)
		{
			// File.Create replaces any existing file.
			using (var file = File.Create(filename))
			{
				ProtoBuf.Serializer.Serialize<UIScene>(file, Scene);
			}
		}
	}
}

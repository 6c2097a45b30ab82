/*
 * Defines two protobuf-net message contracts: Position with x and y, and Size with width and
 * height, each as two optional signed integers. ZigZag encoding keeps small negative values short
 * on the wire, e.g. -1 is encoded as 1 and 1 as 2. Through IExtensible, fields that are not known
 * to these classes are kept in a lazily created extension object and written back out on
 * serialization.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace editor_ui_model
{
	[global::System.Serializable, ProtoContract(Name=@"Position")]
	public class Position : global::ProtoBuf.IExtensible
	{
		public Position() {}

		private int _x;
		/// <summary>
		/// Tags 1 and 2 identify the fields on the wire; changing them makes existing serialized
		/// data unreadable as these fields.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int x
		{
			get { return _x; }
			set { _x = value; }
		}
		private int _y;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int y
		{
			get { return _y; }
			set { _y = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// The extension store is created only when createIfMissing asks for it.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Same layout as Position, with width and height in tags 1 and 2.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"Size")]
	public class Size : global::ProtoBuf.IExtensible
	{
		public Size() {}

		private int _width;
		/// <summary>
		/// With DefaultValue 0, protobuf-net leaves a zero width out of the output, and a missing
		/// field reads back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"width", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int width
		{
			get { return _width; }
			set { _width = value; }
		}
		private int _height;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"height", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int height
		{
			get { return _height; }
			set { _height = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

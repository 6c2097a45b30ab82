/*
 * Protobuf-net contract classes for an editor UI scene: a scene holds layers plus a list of
 * active-layer strings, and each layer holds controls. ProtoContract and ProtoMember tags drive
 * protobuf-net serialization, and each class is also marked Serializable. Scalar members carry
 * DefaultValue attributes equal to their field initializers, so protobuf-net omits values left at
 * their default. Collection properties are getter-only over readonly lists, so deserialization
 * adds items to the existing list instead of replacing it. Each class implements IExtensible,
 * keeping fields that the contract does not know so they survive a read-write round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace editor_ui_model
{
    [ProtoContract(Name = @"UIScene")]
    [Serializable()]
    public class UIScene : global::ProtoBuf.IExtensible
    {
        public UIScene() : base() { }

        /// <summary>
        /// Created here and never reassigned, so a scene's layers list is never null, even before
        /// deserialization.
        /// </summary>
        private readonly global::System.Collections.Generic.List<UILayer> _layers = new global::System.Collections.Generic.List<UILayer>();
        [global::ProtoBuf.ProtoMember(101, Name = @"layers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<UILayer> layers
        {
            get { return _layers; }
        }

        /// <summary>
        /// Plain strings with no link to UILayer objects in this code; tag 102 follows layers at
        /// 101.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _activeLayers = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(102, Name = @"activeLayers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> activeLayers
        {
            get { return _activeLayers; }
        }


        #region IExtensible Members
        /// <summary>
        /// Created lazily by Extensible.GetExtensionObject only when createIfMissing is true; it
        /// stores unknown wire fields for this scene.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so it can only be called through an IExtensible
        /// reference.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [ProtoContract(Name = @"UILayer")]
    [Serializable()]
    public class UILayer : global::ProtoBuf.IExtensible
    {
        public UILayer() : base() { }

        /// <summary>
        /// Tag 2 here but tag 1 in UIControl; the wire format matches fields by tag number, so
        /// changing a number breaks previously saved data.
        /// </summary>
        private editor_ui_model.Position _position = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public editor_ui_model.Position position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// TwosComplement writes the enum's integer value as a plain varint; a layer left at None
        /// equals the DefaultValue and is not written.
        /// </summary>
        private EHorizontalAlignmentTypes _horizontalAlignment = EHorizontalAlignmentTypes.EHorizontalAlignmentType_None;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"horizontalAlignment", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(EHorizontalAlignmentTypes.EHorizontalAlignmentType_None)]
        public EHorizontalAlignmentTypes horizontalAlignment
        {
            get { return _horizontalAlignment; }
            set { _horizontalAlignment = value; }
        }

        private EVerticalAlignmentTypes _verticalAlignment = EVerticalAlignmentTypes.EVerticalAlignmentType_None;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"verticalAlignment", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(EVerticalAlignmentTypes.EVerticalAlignmentType_None)]
        public EVerticalAlignmentTypes verticalAlignment
        {
            get { return _verticalAlignment; }
            set { _verticalAlignment = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, and an empty name equals the DefaultValue,
        /// so it is not written.
        /// </summary>
        private string _layerName = "";
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"layerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string layerName
        {
            get { return _layerName; }
            set { _layerName = value; }
        }

        /// <summary>
        /// Tag 101 repeats the number used for layers in UIScene; tags only need to be unique
        /// within one message type.
        /// </summary>
        private readonly global::System.Collections.Generic.List<UIControl> _controls = new global::System.Collections.Generic.List<UIControl>();
        [global::ProtoBuf.ProtoMember(101, Name = @"controls", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<UIControl> controls
        {
            get { return _controls; }
        }


        #region IExtensible Members
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [ProtoContract(Name = @"UIControl")]
    [Serializable()]
    public class UIControl : global::ProtoBuf.IExtensible
    {
        public UIControl() : base() { }

        /// <summary>
        /// Null until set; a control with no position equals the DefaultValue and is left out of
        /// the output.
        /// </summary>
        private editor_ui_model.Position _position = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public editor_ui_model.Position position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Same null default as position, so callers must check for null before reading the size.
        /// </summary>
        private editor_ui_model.Size _size = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"size", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public editor_ui_model.Size size
        {
            get { return _size; }
            set { _size = value; }
        }

        private EHorizontalAlignmentTypes _horizontalAlignment = EHorizontalAlignmentTypes.EHorizontalAlignmentType_None;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"horizontalAlignment", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(EHorizontalAlignmentTypes.EHorizontalAlignmentType_None)]
        public EHorizontalAlignmentTypes horizontalAlignment
        {
            get { return _horizontalAlignment; }
            set { _horizontalAlignment = value; }
        }

        private EVerticalAlignmentTypes _verticalAlignment = EVerticalAlignmentTypes.EVerticalAlignmentType_None;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"verticalAlignment", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(EVerticalAlignmentTypes.EVerticalAlignmentType_None)]
        public EVerticalAlignmentTypes verticalAlignment
        {
            get { return _verticalAlignment; }
            set { _verticalAlignment = value; }
        }

        /// <summary>
        /// Starts as None, which equals the DefaultValue, so controls whose type is never set carry
        /// no type field on the wire.
        /// </summary>
        private EControlTypes _type = EControlTypes.EControlType_None;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(EControlTypes.EControlType_None)]
        public EControlTypes type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Tag 101 sits apart from the layout tags 1 to 5; an empty image name is not written.
        /// </summary>
        private string _imageName = "";
        [global::ProtoBuf.ProtoMember(101, IsRequired = false, Name = @"imageName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string imageName
        {
            get { return _imageName; }
            set { _imageName = value; }
        }


        #region IExtensible Members
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}

/*
 * A protobuf-net contract holding three optional strings, username, password and lang, as field
 * numbers 1 to 3. Each defaults to an empty string, so a field absent from the data reads back as
 * "" rather than null. Data is matched by field number, so these numbers must stay fixed for
 * existing data to keep loading.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace fenrirex
{
    [Serializable(), ProtoContract(Name = @"ApplicationModel")]
    public class ApplicationModel : global::ProtoBuf.IExtensible
    {
        #region username
        private string _username = "";
        [ProtoMember(1, IsRequired = false, Name = @"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string username
        {
            get { return _username; }
            set { _username = value; }
        }
        #endregion
        #region password
        private string _password = "";
        [ProtoMember(2, IsRequired = false, Name = @"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }
        #endregion
        #region lang
        private string _lang = "";
        [ProtoMember(3, IsRequired = false, Name = @"lang", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string lang
        {
            get { return _lang; }
            set { _lang = value; }
        }
        #endregion
        /// <summary>
        /// Implementing IExtensible lets protobuf-net keep fields this class does not know in
        /// extensionObject, created on demand, so those fields are written back when the object is
        /// serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Carries one required varint, version, in field 1 of a protobuf-net message, exposed through a
 * plain get/set property.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    /// <summary>
    /// version takes DranenorUtil.getVersionCode(), the build's version code, an int.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SProtoVersion")]
    public class C2SProtoVersion : IExtensible
    {
        private int _version;
        /// <summary>
        /// Required, so a version of 0 is still written as 08 00. For example, a version of 200
        /// encodes as 08 C8 01.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"version", DataFormat = DataFormat.TwosComplement)]
        public int version
        {
            get { return _version; }
            set { _version = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

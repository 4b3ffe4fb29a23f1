/*
 * Carries one required integer, ret at tag 1, from server to client. A value of 0 is still written
 * because the field is required.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"S2CGuestBind")]
    public class S2CGuestBind : IExtensible
    {
        /// <summary>
        /// Encoded as a varint, so a negative value grows to ten bytes on the wire.
        /// </summary>
        private int _ret;
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Carries one integer, server_id under tag 1, from client to server as a protobuf message.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"C2SSelectServer")]
    public class C2SSelectServer : IExtensible
    {
        private int _server_id;
        /// <summary>
        /// TwosComplement writes the int as a plain varint: small positive ids take one or two
        /// bytes, and any negative one takes ten.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"server_id", DataFormat = DataFormat.TwosComplement)]
        public int server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

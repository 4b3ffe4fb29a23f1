/*
 * Protobuf message with no fields; it serializes to zero bytes. C2SGuildChangeMail is the
 * counterpart that carries newMail.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="S2CGuildChangeMail")]
    public class S2CGuildChangeMail : IExtensible
    {
        private IExtension extensionObject;
        
        public S2CGuildChangeMail()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

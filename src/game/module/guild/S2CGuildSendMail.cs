/*
 * Protobuf message with no fields and an empty payload. C2SGuildSendMail carries title and
 * content.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="S2CGuildSendMail")]
    public class S2CGuildSendMail : IExtensible
    {
        private IExtension extensionObject;
        
        public S2CGuildSendMail()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

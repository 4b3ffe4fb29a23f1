/*
 * Protobuf message with no fields. It serializes to zero bytes, and any data read goes only into
 * extensionObject.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="S2CGuildWorship")]
    public class S2CGuildWorship : IExtensible
    {
        private IExtension extensionObject;
        
        public S2CGuildWorship()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

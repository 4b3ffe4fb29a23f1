/*
 * Protobuf message with no fields. It serializes to zero bytes, and any data read goes only into
 * extensionObject.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="S2CGuildHireHero")]
    public class S2CGuildHireHero : IExtensible
    {
        private IExtension extensionObject;
        
        public S2CGuildHireHero()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

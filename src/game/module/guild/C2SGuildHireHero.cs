/*
 * Protobuf message with no fields. It serializes to zero bytes, and anything read from the wire
 * goes only into extensionObject.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="C2SGuildHireHero")]
    public class C2SGuildHireHero : IExtensible
    {
        private IExtension extensionObject;
        
        public C2SGuildHireHero()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

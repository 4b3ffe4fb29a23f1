/*
 * Protobuf message with no fields, so its payload is empty. S2CGuildIconList, by contrast, holds a
 * repeated int list.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="C2SGuildIconList")]
    public class C2SGuildIconList : IExtensible
    {
        private IExtension extensionObject;
        
        public C2SGuildIconList()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

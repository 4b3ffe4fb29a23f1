/*
 * Protobuf message with no fields and an empty payload. S2CGuildListIconFrame holds a repeated
 * list of frame ids.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="C2SGuildListIconFrame")]
    public class C2SGuildListIconFrame : IExtensible
    {
        private IExtension extensionObject;
        
        public C2SGuildListIconFrame()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

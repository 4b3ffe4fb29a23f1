/*
 * Protobuf message with one required 32-bit field, the icon frame id, as field 1.
 * S2CGuildChangeIconFrame has the same field number, name and type, so both classes share one wire
 * layout. Any unknown fields read from the wire are kept in extensionObject and written back out.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="C2SGuildChangeIconFrame")]
    public class C2SGuildChangeIconFrame : IExtensible
    {
        private int _guild_icon_frame_id;
        
        private IExtension extensionObject;
        
        public C2SGuildChangeIconFrame()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        [ProtoMember(1, IsRequired=true, Name="guild_icon_frame_id", DataFormat=DataFormat.TwosComplement)]
        public int guild_icon_frame_id
        {
            get
            {
                return this._guild_icon_frame_id;
            }
            set
            {
                this._guild_icon_frame_id = value;
            }
        }
    }
}

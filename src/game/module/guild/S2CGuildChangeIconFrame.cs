/*
 * Protobuf message with one required 32-bit field, guild_icon_frame_id, as field 1. Its wire
 * layout is the same as C2SGuildChangeIconFrame, and unknown fields are kept in extensionObject.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="S2CGuildChangeIconFrame")]
    public class S2CGuildChangeIconFrame : IExtensible
    {
        private int _guild_icon_frame_id;
        
        private IExtension extensionObject;
        
        public S2CGuildChangeIconFrame()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Plain varint, written even when it is 0 because the field is required.
        /// </summary>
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

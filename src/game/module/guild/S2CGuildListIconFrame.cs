/*
 * Protobuf message carrying one repeated 32-bit list, guild_icon_frame, as field 1. The list is
 * created once and filled in place by the serializer.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="S2CGuildListIconFrame")]
    public class S2CGuildListIconFrame : IExtensible
    {
        private readonly List<int> _guild_icon_frame = new List<int>();
        
        private IExtension extensionObject;
        
        public S2CGuildListIconFrame()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Not packed, so each frame id is written as its own tagged varint. An empty list adds no
        /// bytes and reads back as an empty list, not null.
        /// </summary>
        [ProtoMember(1, Name="guild_icon_frame", DataFormat=DataFormat.TwosComplement)]
        public List<int> guild_icon_frame
        {
            get
            {
                return this._guild_icon_frame;
            }
        }
    }
}

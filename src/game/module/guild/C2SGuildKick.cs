/*
 * Protobuf message with one required 32-bit field, player_id, as field 1. S2CGuildKick repeats
 * player_id as field 1 and adds an optional guild_name.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="C2SGuildKick")]
    public class C2SGuildKick : IExtensible
    {
        private int _player_id;
        
        private IExtension extensionObject;
        
        public C2SGuildKick()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Encoded as a plain varint; a value of 0 is still written because the field is required.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="player_id", DataFormat=DataFormat.TwosComplement)]
        public int player_id
        {
            get
            {
                return this._player_id;
            }
            set
            {
                this._player_id = value;
            }
        }
    }
}

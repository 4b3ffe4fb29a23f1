/*
 * Protobuf message with one required 32-bit field, player_id, as field 1. S2CGuildWorship carries
 * no fields.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="C2SGuildWorship")]
    public class C2SGuildWorship : IExtensible
    {
        private int _player_id;
        
        private IExtension extensionObject;
        
        public C2SGuildWorship()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Plain varint, written even when it is 0 because IsRequired is set.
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

/*
 * Protobuf message with two required 32-bit fields: player_id as field 1 and newRank as field 2.
 * The numbering matches C2SGuildChangeRank exactly.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="S2CGuildChangeRank")]
    public class S2CGuildChangeRank : IExtensible
    {
        private int _player_id;
        
        private int _newRank;
        
        private IExtension extensionObject;
        
        public S2CGuildChangeRank()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Plain varint; a negative value would take ten bytes.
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
        
        /// <summary>
        /// Required, so a rank of 0 is still written. What each rank value means is not defined
        /// here.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="newRank", DataFormat=DataFormat.TwosComplement)]
        public int newRank
        {
            get
            {
                return this._newRank;
            }
            set
            {
                this._newRank = value;
            }
        }
    }
}

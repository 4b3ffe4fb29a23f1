/*
 * Protobuf message with two required 32-bit fields: player_id as field 1 and newRank as field 2.
 * S2CGuildChangeRank uses the identical numbering, so either class can parse the other's bytes.
 */
using ProtoBuf;
using System;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="C2SGuildChangeRank")]
    public class C2SGuildChangeRank : IExtensible
    {
        private int _player_id;
        
        private int _newRank;
        
        private IExtension extensionObject;
        
        public C2SGuildChangeRank()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// TwosComplement writes a plain varint, so a negative id takes ten bytes on the wire.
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
        /// IsRequired makes protobuf-net write this field even when it is 0.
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

/*
 * Sends two player ids, own_player_id and target_player_id, as required varint fields 1 and 2 of a
 * protobuf-net message.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushPvpChase")]
    public class PushPvpChase : IExtensible
    {
        private int _own_player_id;
        private int _target_player_id;
        [ProtoMember(1, IsRequired = true, Name = @"own_player_id", DataFormat = DataFormat.TwosComplement)]
        public int own_player_id
        {
            get { return _own_player_id; }
            set { _own_player_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"target_player_id", DataFormat = DataFormat.TwosComplement)]
        public int target_player_id
        {
            get { return _target_player_id; }
            set { _target_player_id = value; }
        }
        /// <summary>
        /// Buffer for unknown fields. protobuf-net fills it lazily through GetExtensionObject when
        /// it meets a field number this class does not declare.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

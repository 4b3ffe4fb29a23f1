/*
 * Protobuf message pairing a type code at tag 1 with a player id at tag 2.
 */
using System;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"C2SFriendGetStrength")]
    public class C2SFriendGetStrength : IExtensible
    {
        private int _type;
        private int _player_id;
        /// <summary>
        /// IsRequired makes protobuf-net write this field even when it is 0. TwosComplement encodes
        /// it as a plain varint, so a negative value costs ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Protobuf message with player id at tag 1 and type at tag 2, both required. This order is the
 * reverse of C2SFriendGiftStrength, which puts type at 1 and player id at 2, so the two messages
 * must not be decoded as each other.
 */
using System;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"S2CFriendGiftStrength")]
    public class S2CFriendGiftStrength : IExtensible
    {
        private int _player_id;
        private int _type;
        [ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

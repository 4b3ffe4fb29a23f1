/*
 * Protobuf message with one required player id at tag 1. It has the same wire layout as
 * C2SSearchPlayer and the other single-id messages in this module.
 */
using System;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"S2CFriendRemove")]
    public class S2CFriendRemove : IExtensible
    {
        private int _player_id;
        [ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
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

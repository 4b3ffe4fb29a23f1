/*
 * Protobuf message with a required flag at tag 1 and a target player id at tag 2.
 */
using System;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"C2SFriendRemove")]
    public class C2SFriendRemove : IExtensible
    {
        private bool _is_remove_peer_self;
        private int _player_id;
        /// <summary>
        /// A bool with DataFormat.Default goes out as a one-byte varint, 0 or 1. Because the field
        /// is required, false is still written rather than left out of the bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"is_remove_peer_self", DataFormat = DataFormat.Default)]
        public bool is_remove_peer_self
        {
            get { return _is_remove_peer_self; }
            set { _is_remove_peer_self = value; }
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

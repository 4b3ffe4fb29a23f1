/*
 * Protobuf message with a required is_find flag at tag 1 and an optional nested FriendMsg at tag
 * 2.
 */
using System;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"S2CSearchPlayer")]
    public class S2CSearchPlayer : IExtensible
    {
        private bool _is_find;
        private FriendMsg _player_info;
        [ProtoMember(1, IsRequired = true, Name = @"is_find", DataFormat = DataFormat.Default)]
        public bool is_find
        {
            get { return _is_find; }
            set { _is_find = value; }
        }
        /// <summary>
        /// Optional and unset by default, so it is left out of the bytes while null and stays null
        /// after decoding when absent; check it for null before use.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"player_info", DataFormat = DataFormat.Default)]
        public FriendMsg player_info
        {
            get { return _player_info; }
            set { _player_info = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

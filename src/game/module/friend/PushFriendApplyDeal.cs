/*
 * Protobuf message with a name, a player id and a yes_or_no flag at tags 1 to 3, all required. It
 * carries the same player id and flag as S2CFriendApplyDeal, plus the name, but under different
 * tag numbers.
 */
using System;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"PushFriendApplyDeal")]
    public class PushFriendApplyDeal : IExtensible
    {
        private string _name = string.Empty;
        private int _player_id;
        private bool _yes_or_no;
        [ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Because the field is required, false is written explicitly, so a reader sees a false
        /// value rather than an absent field.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"yes_or_no", DataFormat = DataFormat.Default)]
        public bool yes_or_no
        {
            get { return _yes_or_no; }
            set { _yes_or_no = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

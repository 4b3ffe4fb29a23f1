/*
 * Protobuf message carrying a name, a player id and a result code at tags 1 to 3, all required.
 * The name starts empty, so the required string holds a value even before a caller assigns one.
 */
using System;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"PushFriendAdd")]
    public class PushFriendAdd : IExtensible
    {
        private string _name = string.Empty;
        private int _player_id;
        private int _result;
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
        /// Written as a plain varint even when it is 0, so a reader always receives an explicit
        /// result value.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

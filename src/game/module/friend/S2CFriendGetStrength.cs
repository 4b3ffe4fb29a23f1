/*
 * Protobuf message carrying a repeated int of player ids at tag 1. The field is not packed, so
 * each id is written with its own tag, and the readonly list is filled in place and is never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"S2CFriendGetStrength")]
    public class S2CFriendGetStrength : IExtensible
    {
        private readonly List<int> _player_id = new List<int>();
        [ProtoMember(1, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> player_id
        {
            get { return _player_id; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

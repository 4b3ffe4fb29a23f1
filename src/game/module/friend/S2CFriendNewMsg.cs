/*
 * Protobuf message with a repeated FriendNewMsg at tag 1; each element carries one type code. The
 * readonly list is filled in place and is empty, not null, when no notices arrive.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"S2CFriendNewMsg")]
    public class S2CFriendNewMsg : IExtensible
    {
        private readonly List<FriendNewMsg> _newMsg = new List<FriendNewMsg>();
        [ProtoMember(1, Name = @"newMsg", DataFormat = DataFormat.Default)]
        public List<FriendNewMsg> newMsg
        {
            get { return _newMsg; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Protobuf message wrapping a repeated FriendMsg at tag 1. The list is created once and has no
 * setter, so protobuf-net appends decoded items to it. An empty list writes nothing and decodes
 * back as empty, never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"S2CFriendApplyList")]
    public class S2CFriendApplyList : IExtensible
    {
        private readonly List<FriendMsg> _Friend_msg = new List<FriendMsg>();
        [ProtoMember(1, Name = @"Friend_msg", DataFormat = DataFormat.Default)]
        public List<FriendMsg> Friend_msg
        {
            get { return _Friend_msg; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Protobuf message with a repeated FriendMsg at tag 1 and a required int, getted_strength, at tag
 * 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"S2CFriendList")]
    public class S2CFriendList : IExtensible
    {
        /// <summary>
        /// Readonly and without a setter, so protobuf-net adds decoded entries to this existing
        /// list. The list is therefore never null and stays empty when no entries arrive.
        /// </summary>
        private readonly List<FriendMsg> _Friend_msg = new List<FriendMsg>();
        private int _getted_strength;
        [ProtoMember(1, Name = @"Friend_msg", DataFormat = DataFormat.Default)]
        public List<FriendMsg> Friend_msg
        {
            get { return _Friend_msg; }
        }
        /// <summary>
        /// Written even when 0 because it is required, whereas the list beside it is omitted from
        /// the bytes when empty.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"getted_strength", DataFormat = DataFormat.TwosComplement)]
        public int getted_strength
        {
            get { return _getted_strength; }
            set { _getted_strength = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

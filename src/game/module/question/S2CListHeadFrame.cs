/*
 * A protobuf-net message holding only a repeated int list, head_frame_id at tag 1. It is unpacked,
 * so each value carries its own key: [3, 7] encodes as 08 03 08 07.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CListHeadFrame")]
    public class S2CListHeadFrame : IExtensible
    {
        /// <summary>
        /// Readonly, so the list is never null and decoding adds to it.
        /// </summary>
        private readonly List<int> _head_frame_id = new List<int>();
        [ProtoMember(1, Name = @"head_frame_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> head_frame_id
        {
            get { return _head_frame_id; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

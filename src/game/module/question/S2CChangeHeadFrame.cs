/*
 * A protobuf-net message carrying a single required int, new_head_frame_id, at tag 1, written even
 * when zero.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"S2CChangeHeadFrame")]
    public class S2CChangeHeadFrame : IExtensible
    {
        private int _new_head_frame_id;
        /// <summary>
        /// The key byte is (1 &lt;&lt; 3) | 0 = 8; values 0 to 127 then fit in one more byte.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"new_head_frame_id", DataFormat = DataFormat.TwosComplement)]
        public int new_head_frame_id
        {
            get { return _new_head_frame_id; }
            set { _new_head_frame_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Protobuf-net message holding two required varint ints: answer_index at tag 1 and answer_choose
 * at tag 2. Both are written on every serialization, even when 0. S2CActivityAnswer reuses these
 * two tags.
 */
using System;
using ProtoBuf;

namespace game.module.activity
{
    [Serializable, ProtoContract(Name = @"C2SActivityAnswer")]
    public class C2SActivityAnswer : IExtensible
    {
        private int _answer_index;
        private int _answer_choose;
        [ProtoMember(1, IsRequired = true, Name = @"answer_index", DataFormat = DataFormat.TwosComplement)]
        public int answer_index
        {
            get { return _answer_index; }
            set { _answer_index = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"answer_choose", DataFormat = DataFormat.TwosComplement)]
        public int answer_choose
        {
            get { return _answer_choose; }
            set { _answer_choose = value; }
        }
        private IExtension extensionObject;
        /// <summary>
        /// Keeps fields with unrecognized tags, so a message that is read and then re-sent still
        /// carries them.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Protobuf-net message that repeats answer_index and answer_choose at the same tags 1 and 2 as
 * C2SActivityAnswer. It adds a repeated IOActivityAwardItem list at tag 3 and two optional ints,
 * total_award_getted and correct, at tags 4 and 5.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace game.module.activity
{
    [Serializable, ProtoContract(Name = @"S2CActivityAnswer")]
    public class S2CActivityAnswer : IExtensible
    {
        private int _answer_index;
        private int _answer_choose;
        /// <summary>
        /// The list is created once and exposed without a setter. Protobuf-net adds decoded items
        /// to it, so it is never null and is simply empty when tag 3 is absent.
        /// </summary>
        private readonly List<IOActivityAwardItem> _items = new List<IOActivityAwardItem>();
        private int _total_award_getted;
        private int _correct;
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
        [ProtoMember(3, Name = @"items", DataFormat = DataFormat.Default)]
        public List<IOActivityAwardItem> items
        {
            get { return _items; }
        }

        /// <summary>
        /// Optional with a default of 0: a zero value is omitted on write, and an absent tag reads
        /// back as 0; correct at tag 5 behaves the same way.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"total_award_getted", DataFormat = DataFormat.TwosComplement)]
        public int total_award_getted
        {
            get { return _total_award_getted; }
            set { _total_award_getted = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(5, IsRequired = false, Name = @"correct", DataFormat = DataFormat.TwosComplement)]
        public int correct
        {
            get { return _correct; }
            set { _correct = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

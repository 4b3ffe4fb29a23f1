/*
 * Protobuf-net message that reuses tags 1 to 3 of C2SAssistUpFavor for hero_id, item_id and
 * item_cnt. It adds favor_level and favor_level_exp at tags 4 and 5. All five are required ints
 * and are written even when 0.
 */
using System;
using ProtoBuf;

namespace game.module.assist
{
    [Serializable, ProtoContract(Name = @"S2CAssistUpFavor")]
    public class S2CAssistUpFavor : IExtensible
    {
        /// <summary>
        /// The order of these fields has no effect on the wire; only the ProtoMember numbers decide
        /// the layout, so those numbers must stay in step with the peer.
        /// </summary>
        private int _hero_id;
        private int _item_id;
        private int _item_cnt;
        private int _favor_level;
        private int _favor_level_exp;
        [ProtoMember(1, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"item_cnt", DataFormat = DataFormat.TwosComplement)]
        public int item_cnt
        {
            get { return _item_cnt; }
            set { _item_cnt = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"favor_level", DataFormat = DataFormat.TwosComplement)]
        public int favor_level
        {
            get { return _favor_level; }
            set { _favor_level = value; }
        }
        /// <summary>
        /// For example, a favor_level_exp of 150 encodes as one tag byte followed by two varint
        /// bytes.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"favor_level_exp", DataFormat = DataFormat.TwosComplement)]
        public int favor_level_exp
        {
            get { return _favor_level_exp; }
            set { _favor_level_exp = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * A protobuf-net message from client to server. It carries a boss id, a point id, an int
 * is_interrupt, a list of BossHero messages, an int advance and a bool result, with every scalar
 * required. Heroes are sent as a list of BossHero wrappers, not as the plain int list used by
 * C2SBossPointChoose. S2CBossWarEnd repeats is_interrupt and result under tags 1 and 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.boss
{
    [Serializable, ProtoContract(Name = @"C2SBossWarEnd")]
    public class C2SBossWarEnd : IExtensible
    {
        private int _boss_id;
        private int _point_id;
        private int _is_interrupt;
        private readonly List<BossHero> _bossHero = new List<BossHero>();
        private int _advance;
        private bool _result;
        [ProtoMember(1, IsRequired = true, Name = @"boss_id", DataFormat = DataFormat.TwosComplement)]
        public int boss_id
        {
            get { return _boss_id; }
            set { _boss_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"point_id", DataFormat = DataFormat.TwosComplement)]
        public int point_id
        {
            get { return _point_id; }
            set { _point_id = value; }
        }
        /// <summary>
        /// Typed as int, not bool, so any int value passes through unchanged; as a required field,
        /// it is written even when 0.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"is_interrupt", DataFormat = DataFormat.TwosComplement)]
        public int is_interrupt
        {
            get { return _is_interrupt; }
            set { _is_interrupt = value; }
        }
        /// <summary>
        /// Each BossHero is encoded as a length-prefixed nested message with one varint inside, so
        /// this list is larger on the wire than a plain list of ints.
        /// </summary>
        [ProtoMember(4, Name = @"bossHero", DataFormat = DataFormat.Default)]
        public List<BossHero> bossHero
        {
            get { return _bossHero; }
        }
        /// <summary>
        /// Required int; a negative value would take ten bytes under TwosComplement.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"advance", DataFormat = DataFormat.TwosComplement)]
        public int advance
        {
            get { return _advance; }
            set { _advance = value; }
        }
        /// <summary>
        /// Required bool, written even when false.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Packs the end state of a battle into three required fields and one repeated field. is_win is a
 * bool, bean_attack is a nested BeanAttack1 message written length-prefixed, and is_interrupt is
 * an int rather than a bool. The repeated c2sc list comes last as field 4.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SArenaEndBattle")]
    public class C2SArenaEndBattle : IExtensible
    {
        private bool _is_win;
        /// <summary>
        /// Has no initializer, so it starts null, unlike the c2sc list below, which is created up
        /// front.
        /// </summary>
        private BeanAttack1 _bean_attack;
        private int _is_interrupt;
        private readonly List<C2SC> _c2sc = new List<C2SC>();
        [ProtoMember(1, IsRequired = true, Name = @"is_win", DataFormat = DataFormat.Default)]
        public bool is_win
        {
            get { return _is_win; }
            set { _is_win = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"bean_attack", DataFormat = DataFormat.Default)]
        public BeanAttack1 bean_attack
        {
            get { return _bean_attack; }
            set { _bean_attack = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"is_interrupt", DataFormat = DataFormat.TwosComplement)]
        public int is_interrupt
        {
            get { return _is_interrupt; }
            set { _is_interrupt = value; }
        }
        /// <summary>
        /// Each C2SC entry is written as its own length-prefixed field 4. The get-only list is
        /// filled in place on read.
        /// </summary>
        [ProtoMember(4, Name = @"c2sc", DataFormat = DataFormat.Default)]
        public List<C2SC> c2sc
        {
            get { return _c2sc; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

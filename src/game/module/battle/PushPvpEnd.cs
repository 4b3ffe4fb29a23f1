/*
 * Carries a required is_win flag and three repeated lists: kill counts as ints, plus left and
 * right lists of BeanPvpEndItem. Only is_win is required. Each list is optional on the wire and
 * encodes nothing when it is empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushPvpEnd")]
    public class PushPvpEnd : IExtensible
    {
        private bool _is_win;
        /// <summary>
        /// All three lists are readonly and created empty, so a reader gets an empty list, not
        /// null, when the sender wrote no entries. Each BeanPvpEndItem is written length-prefixed
        /// under its field number.
        /// </summary>
        private readonly List<int> _kill_num = new List<int>();
        private readonly List<BeanPvpEndItem> _left_list = new List<BeanPvpEndItem>();
        private readonly List<BeanPvpEndItem> _right_list = new List<BeanPvpEndItem>();
        [ProtoMember(1, IsRequired = true, Name = @"is_win", DataFormat = DataFormat.Default)]
        public bool is_win
        {
            get { return _is_win; }
            set { _is_win = value; }
        }
        [ProtoMember(2, Name = @"kill_num", DataFormat = DataFormat.TwosComplement)]
        public List<int> kill_num
        {
            get { return _kill_num; }
        }
        [ProtoMember(3, Name = @"left_list", DataFormat = DataFormat.Default)]
        public List<BeanPvpEndItem> left_list
        {
            get { return _left_list; }
        }
        [ProtoMember(4, Name = @"right_list", DataFormat = DataFormat.Default)]
        public List<BeanPvpEndItem> right_list
        {
            get { return _right_list; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Holds one required varint, task_cnt, in field 1 of a protobuf-net message, with a plain get/set
 * property.
 */
using System;
using ProtoBuf;

namespace game.module.task
{
    [Serializable, ProtoContract(Name = @"S2CTaskCntTips")]
    public class S2CTaskCntTips : IExtensible
    {
        private int _task_cnt;
        /// <summary>
        /// For example, a count of 300 takes two varint bytes, AC 02, after tag 0x08.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"task_cnt", DataFormat = DataFormat.TwosComplement)]
        public int task_cnt
        {
            get { return _task_cnt; }
            set { _task_cnt = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

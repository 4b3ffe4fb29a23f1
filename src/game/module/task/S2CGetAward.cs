/*
 * Holds a required task_id and task_type in fields 1 and 2, followed by a repeated list of
 * TaskInfo sub-messages in field 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.task
{
    [Serializable, ProtoContract(Name = @"S2CGetAward")]
    public class S2CGetAward : IExtensible
    {
        private int _task_id;
        private int _task_type;
        /// <summary>
        /// TaskInfo is the same element type that S2CListTask carries, so both messages return task
        /// state in one shape.
        /// </summary>
        private readonly List<TaskInfo> _taskInfoList = new List<TaskInfo>();
        [ProtoMember(1, IsRequired = true, Name = @"task_id", DataFormat = DataFormat.TwosComplement)]
        public int task_id
        {
            get { return _task_id; }
            set { _task_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"task_type", DataFormat = DataFormat.TwosComplement)]
        public int task_type
        {
            get { return _task_type; }
            set { _task_type = value; }
        }
        /// <summary>
        /// Each entry is written as tag 0x1A, a length, then the TaskInfo bytes.
        /// </summary>
        [ProtoMember(3, Name = @"taskInfoList", DataFormat = DataFormat.Default)]
        public List<TaskInfo> taskInfoList
        {
            get { return _taskInfoList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

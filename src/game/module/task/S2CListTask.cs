/*
 * Combines a required int, curr_time, in field 1 with a repeated list of TaskInfo sub-messages in
 * field 2. The list is filled through a getter-only readonly list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.task
{
    [Serializable, ProtoContract(Name = @"S2CListTask")]
    public class S2CListTask : IExtensible
    {
        private int _curr_time;
        private readonly List<TaskInfo> _taskInfoList = new List<TaskInfo>();
        [ProtoMember(1, IsRequired = true, Name = @"curr_time", DataFormat = DataFormat.TwosComplement)]
        public int curr_time
        {
            get { return _curr_time; }
            set { _curr_time = value; }
        }
        /// <summary>
        /// Tag 0x12 precedes each entry. An empty list writes nothing after curr_time.
        /// </summary>
        [ProtoMember(2, Name = @"taskInfoList", DataFormat = DataFormat.Default)]
        public List<TaskInfo> taskInfoList
        {
            get { return _taskInfoList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

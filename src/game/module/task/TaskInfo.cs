/*
 * Serves as the element of the task lists in S2CListTask and S2CGetAward. It holds four required
 * varints in fields 1 to 4: is_award, is_read, task_id and task_pro.
 */
using System;
using ProtoBuf;

namespace game.module.task
{
    [Serializable, ProtoContract(Name = @"TaskInfo")]
    public class TaskInfo : IExtensible
    {
        /// <summary>
        /// The two flags are ints, so the serializer carries any value, not only 0 and 1.
        /// </summary>
        private int _is_award;
        private int _is_read;
        private int _task_id;
        private int _task_pro;
        [ProtoMember(1, IsRequired = true, Name = @"is_award", DataFormat = DataFormat.TwosComplement)]
        public int is_award
        {
            get { return _is_award; }
            set { _is_award = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"is_read", DataFormat = DataFormat.TwosComplement)]
        public int is_read
        {
            get { return _is_read; }
            set { _is_read = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"task_id", DataFormat = DataFormat.TwosComplement)]
        public int task_id
        {
            get { return _task_id; }
            set { _task_id = value; }
        }
        /// <summary>
        /// Every field here is required, so a TaskInfo always encodes to at least eight bytes: four
        /// tags plus four values.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"task_pro", DataFormat = DataFormat.TwosComplement)]
        public int task_pro
        {
            get { return _task_pro; }
            set { _task_pro = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Carries one repeated, unpacked list of task template ids in field 1, reached through a getter
 * over a readonly list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.task
{
    [Serializable, ProtoContract(Name = @"PushNewTaskOpen")]
    public class PushNewTaskOpen : IExtensible
    {
        /// <summary>
        /// Each id gets its own 0x08 tag, and decoding appends to this list.
        /// </summary>
        private readonly List<int> _task_template_id = new List<int>();
        [ProtoMember(1, Name = @"task_template_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> task_template_id
        {
            get { return _task_template_id; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

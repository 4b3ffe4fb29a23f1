/*
 * Protobuf-net message pairing an ACTIVITY_TYPE with four int time values. start_time and end_time
 * at tags 2 and 3 are required and always written. open_time and close_time at tags 4 and 5 are
 * optional and default to 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace game.module.activity
{
    [Serializable, ProtoContract(Name = @"PushActivityStartTime")]
    public class PushActivityStartTime : IExtensible
    {
        private ACTIVITY_TYPE _module_type;
        private int _start_time;
        private int _end_time;
        private int _open_time;
        private int _close_time;
        [ProtoMember(1, IsRequired = true, Name = @"module_type", DataFormat = DataFormat.TwosComplement)]
        public ACTIVITY_TYPE module_type
        {
            get { return _module_type; }
            set { _module_type = value; }
        }
        /// <summary>
        /// Held as a 32-bit int varint, so values above int.MaxValue cannot be represented; the
        /// same limit applies to the other three time fields.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"start_time", DataFormat = DataFormat.TwosComplement)]
        public int start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"end_time", DataFormat = DataFormat.TwosComplement)]
        public int end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }

        /// <summary>
        /// A 0 here is skipped on write, and a reader lacking tag 4 keeps the initial 0, so an
        /// absent field and a 0 cannot be told apart. The same holds for close_time at tag 5.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"open_time", DataFormat = DataFormat.TwosComplement)]
        public int open_time
        {
            get { return _open_time; }
            set { _open_time = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(5, IsRequired = false, Name = @"close_time", DataFormat = DataFormat.TwosComplement)]
        public int close_time
        {
            get { return _close_time; }
            set { _close_time = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

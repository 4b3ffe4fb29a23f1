/*
 * Protobuf-net message with two required fields: an ACTIVITY_TYPE module_type at tag 1 and an int
 * progress at tag 2. Both are written on every serialization.
 */
using System;
using ProtoBuf;

namespace game.module.activity
{
    [Serializable, ProtoContract(Name = @"PushActivityProgressUpdate")]
    public class PushActivityProgressUpdate : IExtensible
    {
        private ACTIVITY_TYPE _module_type;
        private int _progress;
        [ProtoMember(1, IsRequired = true, Name = @"module_type", DataFormat = DataFormat.TwosComplement)]
        public ACTIVITY_TYPE module_type
        {
            get { return _module_type; }
            set { _module_type = value; }
        }
        /// <summary>
        /// Varint sizing works as follows: a progress of 100 fits in one byte, while 300 needs two,
        /// because each byte carries seven bits.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"progress", DataFormat = DataFormat.TwosComplement)]
        public int progress
        {
            get { return _progress; }
            set { _progress = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

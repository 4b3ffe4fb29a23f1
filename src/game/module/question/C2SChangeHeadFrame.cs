using System;
using ProtoBuf;

namespace game.module.question
{
    /// <summary>
    /// Sends one required target_frame_id from client to server. An id of 0 still encodes as 08 00,
    /// so a reader sees an explicit value.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SChangeHeadFrame")]
    public class C2SChangeHeadFrame : IExtensible
    {
        private int _target_frame_id;
        [ProtoMember(1, IsRequired = true, Name = @"target_frame_id", DataFormat = DataFormat.TwosComplement)]
        public int target_frame_id
        {
            get { return _target_frame_id; }
            set { _target_frame_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

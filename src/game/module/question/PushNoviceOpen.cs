/*
 * A protobuf-net message carrying one required int, novice_id, at tag 1. A zero value still
 * encodes as 08 00, and unknown fields go to extension storage.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"PushNoviceOpen")]
    public class PushNoviceOpen : IExtensible
    {
        private int _novice_id;
        [ProtoMember(1, IsRequired = true, Name = @"novice_id", DataFormat = DataFormat.TwosComplement)]
        public int novice_id
        {
            get { return _novice_id; }
            set { _novice_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

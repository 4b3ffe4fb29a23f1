/*
 * A protobuf-net message with a single required int, step, at field 1. A zero value still produces
 * the two bytes 08 00 on the wire.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"C2SSaveGuideSubStep")]
    public class C2SSaveGuideSubStep : IExtensible
    {
        private int _step;
        /// <summary>
        /// As a plain varint, any negative step costs ten bytes rather than the five a large
        /// positive one needs.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"step", DataFormat = DataFormat.TwosComplement)]
        public int step
        {
            get { return _step; }
            set { _step = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

using System;
using ProtoBuf;

namespace game.module.question
{
    /// <summary>
    /// Sends a single required pos1_hero_id from client to server. A value of 0 is still written,
    /// as 08 00.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SBoxFutureKnock")]
    public class C2SBoxFutureKnock : IExtensible
    {
        private int _pos1_hero_id;
        [ProtoMember(1, IsRequired = true, Name = @"pos1_hero_id", DataFormat = DataFormat.TwosComplement)]
        public int pos1_hero_id
        {
            get { return _pos1_hero_id; }
            set { _pos1_hero_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

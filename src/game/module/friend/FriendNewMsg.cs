using System;
using ProtoBuf;

namespace game.module.friend
{
    /// <summary>
    /// One notice of a S2CFriendNewMsg reply (newMsg). The callers never name this element type, so the
    /// name is chosen here; only its type field is read.
    /// </summary>
    [Serializable, ProtoContract(Name = @"FriendNewMsg")]
    public class FriendNewMsg : IExtensible
    {
        private int _type;
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

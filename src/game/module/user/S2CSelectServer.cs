using System;
using ProtoBuf;

namespace game.module.user
{
    /// <summary>
    /// The listeners act on the reply's arrival alone and read no field; the dispatcher needs the type
    /// to decode the body and raise the event.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CSelectServer")]
    public class S2CSelectServer : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

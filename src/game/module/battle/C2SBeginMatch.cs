using System;
using ProtoBuf;

namespace game.module.battle
{
    /// <summary>
    /// Carries no fields and serialises to zero bytes; the type is the request.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SBeginMatch")]
    public class C2SBeginMatch : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

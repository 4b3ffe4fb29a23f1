/*
 * An empty protobuf-net contract; with no declared fields, anything it receives ends up as unknown
 * data in the extension store.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CCraftSelectHeroConfirm")]
    public class S2CCraftSelectHeroConfirm : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

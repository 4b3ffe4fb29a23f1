/*
 * Carries one required integer, store_type, on tag 1. Any unknown fields decoded into it are kept
 * in extensionObject for re-serialization.
 */
using System;
using ProtoBuf;

namespace game.module.store
{
  [ProtoContract(Name = @"C2SRefreshStore"), Serializable]
  public class C2SRefreshStore : IExtensible
  {
    public C2SRefreshStore() {}

    private int _store_type;
    [ProtoMember(1, IsRequired = true, Name = @"store_type", DataFormat = DataFormat.TwosComplement)]
    public int store_type
    {
      get { return _store_type; }
      set { _store_type = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

/*
 * Wraps one required integer, store_type, on tag 1. It has the same layout as C2SListStore and
 * C2SRefreshStore, and the field is written even when it is 0.
 */
using System;
using ProtoBuf;

namespace game.module.store
{
  [ProtoContract(Name = @"C2SListQuartermaster"), Serializable]
  public class C2SListQuartermaster : IExtensible
  {
    public C2SListQuartermaster() {}
    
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

/*
 * Returns a repeated list of ListStore records on tag 1. Each record is encoded as a nested
 * message, and an empty list yields no bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.store
{
  [ProtoContract(Name = @"S2CListQuartermaster"), Serializable]
  public class S2CListQuartermaster : IExtensible
  {
    public S2CListQuartermaster() {}
    private readonly List<ListStore> _listStore = new List<ListStore>();
    [ProtoMember(1, Name = @"listStore", DataFormat = DataFormat.Default)]
    public List<ListStore> listStore
    {
      get { return _listStore; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

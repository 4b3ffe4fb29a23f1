/*
 * Returns a repeated list of ListStore records on tag 1. It has the same layout as
 * S2CListQuartermaster, and each entry is a length-delimited nested message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.store
{
  [ProtoContract(Name = @"S2CListStore"), Serializable]
  public class S2CListStore : IExtensible
  {
    public S2CListStore() {}
    
    private readonly List<ListStore> _listStore = new List<ListStore>();
    [ProtoMember(1, Name = @"listStore", DataFormat = DataFormat.Default)]
    public List<ListStore> listStore
    {
      // No setter. Decoding appends ListStore entries into this instance.
      get { return _listStore; }
    }
    
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

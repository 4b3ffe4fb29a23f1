/*
 * Describes one entry of a store list. It has three required integers (store_type, is_open and
 * refresh_cnt on tags 1, 2 and 5), a repeated StoreItemMsg list on tag 3 and an optional store_cd
 * on tag 4. Fields go to the wire in tag order, so refresh_cnt is written last despite being
 * declared after store_cd.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.store
{
  [ProtoContract(Name = @"ListStore"), Serializable]
  public class ListStore : IExtensible
  {
    public ListStore() {}
    
    private int _store_type;
    [ProtoMember(1, IsRequired = true, Name = @"store_type", DataFormat = DataFormat.TwosComplement)]
    public int store_type
    {
      get { return _store_type; }
      set { _store_type = value; }
    }

    private int _is_open;
    [ProtoMember(2, IsRequired = true, Name = @"is_open", DataFormat = DataFormat.TwosComplement)]
    public int is_open
    {
      get { return _is_open; }
      set { _is_open = value; }
    }

    /// <summary>
    /// Getter only: callers add items, and decoding appends each StoreItemMsg here. An empty list
    /// writes no tag-3 entries.
    /// </summary>
    private readonly List<StoreItemMsg> _storeItemMsg = new List<StoreItemMsg>();
    [ProtoMember(3, Name = @"storeItemMsg", DataFormat = DataFormat.Default)]
    public List<StoreItemMsg> storeItemMsg
    {
      get { return _storeItemMsg; }
    }

    private int _store_cd = default(int);
    /// <summary>
    /// Optional, so store_cd is skipped when it is 0. A reader sees 0 both for an explicit 0 and
    /// for a missing field.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name = @"store_cd", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int store_cd
    {
      get { return _store_cd; }
      set { _store_cd = value; }
    }

    private int _refresh_cnt;
    /// <summary>
    /// Required, unlike store_cd above it, so refresh_cnt is always written even at 0.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name = @"refresh_cnt", DataFormat = DataFormat.TwosComplement)]
    public int refresh_cnt
    {
      get { return _refresh_cnt; }
      set { _refresh_cnt = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

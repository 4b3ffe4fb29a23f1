/*
 * Defines a message with required store_type on tag 1, optional site on tag 2, required
 * items_is_invalid on tag 3 and a repeated StoreItemMsg list on tag 4. The list is declared first,
 * but protobuf-net still writes it last by tag order.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.store
{
  [ProtoContract(Name = @"S2CStoreBuyItem"), Serializable]
  public class S2CStoreBuyItem : IExtensible
  {
    public S2CStoreBuyItem() {}
    private readonly List<StoreItemMsg> _storeItemMsg = new List<StoreItemMsg>();
    /// <summary>
    /// Readonly list. Entries are added by callers or appended by the deserializer, and each one
    /// becomes a nested message under tag 4.
    /// </summary>
    [ProtoMember(4, Name = @"storeItemMsg", DataFormat = DataFormat.Default)]
    public List<StoreItemMsg> storeItemMsg
    {
      get { return _storeItemMsg; }
    }

    private int _store_type;
    [ProtoMember(1, IsRequired = true, Name = @"store_type", DataFormat = DataFormat.TwosComplement)]
    public int store_type
    {
      get { return _store_type; }
      set { _store_type = value; }
    }

    private int _site = default(int);
    /// <summary>
    /// Optional with a default of 0, so site is omitted when it is 0, unlike the required site in
    /// C2SStoreBuyItem.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name = @"site", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int site
    {
      get { return _site; }
      set { _site = value; }
    }

    private int _items_is_invalid;
    /// <summary>
    /// Required, so it is sent even at 0.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name = @"items_is_invalid", DataFormat = DataFormat.TwosComplement)]
    public int items_is_invalid
    {
      get { return _items_is_invalid; }
      set { _items_is_invalid = value; }
    }
    
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

/*
 * Defines a nested record of six required integers on tags 1 to 6: site, item_id, item_cnt,
 * coin_type, item_cost and is_sold. Because every field is required, protobuf-net writes all six
 * for each record even when they are 0. The record is the element type of the lists in ListStore
 * and S2CStoreBuyItem.
 */
using System;
using ProtoBuf;

namespace game.module.store
{
  [ProtoContract(Name = @"StoreItemMsg"), Serializable]
  public class StoreItemMsg : IExtensible
  {
    public StoreItemMsg() {}
    
    private int _site;
    /// <summary>
    /// Each of these ints uses TwosComplement, a plain varint. Values from 0 to 127 take one byte,
    /// while any negative value takes ten.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"site", DataFormat = DataFormat.TwosComplement)]
    public int site
    {
      get { return _site; }
      set { _site = value; }
    }
    
    private int _item_id;
    [ProtoMember(2, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
    public int item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    
    private int _item_cnt;
    [ProtoMember(3, IsRequired = true, Name = @"item_cnt", DataFormat = DataFormat.TwosComplement)]
    public int item_cnt
    {
      get { return _item_cnt; }
      set { _item_cnt = value; }
    }
    
    private int _coin_type;
    [ProtoMember(4, IsRequired = true, Name = @"coin_type", DataFormat = DataFormat.TwosComplement)]
    public int coin_type
    {
      get { return _coin_type; }
      set { _coin_type = value; }
    }

    private int _item_cost;
    [ProtoMember(5, IsRequired = true, Name = @"item_cost", DataFormat = DataFormat.TwosComplement)]
    public int item_cost
    {
      get { return _item_cost; }
      set { _item_cost = value; }
    }

    private int _is_sold;
    /// <summary>
    /// Required like the rest. A 0 is written explicitly, not omitted.
    /// </summary>
    [ProtoMember(6, IsRequired = true, Name = @"is_sold", DataFormat = DataFormat.TwosComplement)]
    public int is_sold
    {
      get { return _is_sold; }
      set { _is_sold = value; }
    }

    private IExtension extensionObject;
    /// <summary>
    /// Unknown fields decoded into this record are kept in extensionObject, so they are written
    /// back when the record is re-serialized.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

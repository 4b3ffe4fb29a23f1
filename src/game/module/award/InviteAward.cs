/*
 * Declares a protobuf-net message pairing an item_id with an item_cnt. It is the element type of
 * S2CInviteConvert.inviteAward, so each award in that list is one of these.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.award
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InviteAward")]
  public class InviteAward : global::ProtoBuf.IExtensible
  {
    public InviteAward() {}
    
    private int _item_id;
    /// <summary>
    /// Both fields are required and are written even when 0. Tags 1 and 2 fix the wire layout, not
    /// the property names.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private int _item_cnt;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"item_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_cnt
    {
      get { return _item_cnt; }
      set { _item_cnt = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

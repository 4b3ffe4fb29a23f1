/*
 * Declares a protobuf-net message with a required result flag and a required invite_temp_id.
 * C2SInviteGetAward carries the same id field at tag 1; here it is at tag 2.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.award
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CInviteGetAward")]
  public class S2CInviteGetAward : global::ProtoBuf.IExtensible
  {
    public S2CInviteGetAward() {}
    
    private bool _result;
    /// <summary>
    /// Required bool, so false is written explicitly rather than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _invite_temp_id;
    /// <summary>
    /// TwosComplement writes a plain varint, so any negative id takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"invite_temp_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int invite_temp_id
    {
      get { return _invite_temp_id; }
      set { _invite_temp_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

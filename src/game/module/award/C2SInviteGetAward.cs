/*
 * Declares a protobuf-net message holding one int, invite_temp_id, at field tag 1. Serializers
 * read and write it through the public property, and the extension slot keeps any fields this
 * class does not declare.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.award
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SInviteGetAward")]
  public class C2SInviteGetAward : global::ProtoBuf.IExtensible
  {
    public C2SInviteGetAward() {}
    
    private int _invite_temp_id;
    /// <summary>
    /// Required, so it is written even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"invite_temp_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

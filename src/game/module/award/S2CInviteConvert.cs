/*
 * Declares a protobuf-net message with a required result flag and a repeated list of InviteAward
 * entries. Each entry is serialized as its own nested message at tag 2.
 */
using System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.award
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CInviteConvert")]
  public class S2CInviteConvert : global::ProtoBuf.IExtensible
  {
    public S2CInviteConvert() {}
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Readonly and created empty, so the getter never returns null. Deserialization appends to it,
    /// and an empty list writes nothing on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<game.module.award.InviteAward> _inviteAward = new global::System.Collections.Generic.List<game.module.award.InviteAward>();
    [global::ProtoBuf.ProtoMember(2, Name=@"inviteAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<game.module.award.InviteAward> inviteAward
    {
      get { return _inviteAward; }
    }
    /// <summary>
    /// Created only on demand, to hold unknown fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

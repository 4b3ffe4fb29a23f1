/*
 * Declares a protobuf-net message holding only a repeated list of StageType values at tag 1.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CChapterOpen")]
  public class S2CChapterOpen : global::ProtoBuf.IExtensible
  {
    public S2CChapterOpen() {}
    /// <summary>
    /// Not packed, so each enum is written as its own tag plus a varint of its underlying value. An
    /// empty list makes the whole message zero bytes, apart from any kept unknown fields.
    /// </summary>
    private readonly global::System.Collections.Generic.List<game.module.battle.StageType> _stage_type = new global::System.Collections.Generic.List<game.module.battle.StageType>();
    [global::ProtoBuf.ProtoMember(1, Name=@"stage_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<game.module.battle.StageType> stage_type
    {
      get { return _stage_type; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

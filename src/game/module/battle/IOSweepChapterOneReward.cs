/*
 * Declares a protobuf-net message wrapping one repeated list of ProtoItemInfoRaw.
 * S2CSweepStage.stage_reward holds a list of these, which lets a list of item lists be sent, since
 * protobuf has no direct list-of-lists.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IOSweepChapterOneReward")]
  public class IOSweepChapterOneReward : global::ProtoBuf.IExtensible
  {
    public IOSweepChapterOneReward() {}
    /// <summary>
    /// Readonly and never null; an empty list writes no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<game.module.question.ProtoItemInfoRaw> _reward_item = new global::System.Collections.Generic.List<game.module.question.ProtoItemInfoRaw>();
    [global::ProtoBuf.ProtoMember(1, Name=@"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<game.module.question.ProtoItemInfoRaw> reward_item
    {
      get { return _reward_item; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

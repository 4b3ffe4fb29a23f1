/*
 * Declares a protobuf-net message with the chapter_index, stage_index and stage_type trio of
 * C2SSweepStage, plus two reward lists. stage_reward is a list of IOSweepChapterOneReward
 * wrappers, each holding its own item list, while other_reward is a flat item list. One message
 * therefore carries a list of item lists plus one flat item list.
 */
using System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CSweepStage")]
  public class S2CSweepStage : global::ProtoBuf.IExtensible
  {
    public S2CSweepStage() {}
    
    private int _chapter_index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chapter_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chapter_index
    {
      get { return _chapter_index; }
      set { _chapter_index = value; }
    }
    private int _stage_index;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"stage_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stage_index
    {
      get { return _stage_index; }
      set { _stage_index = value; }
    }
    private game.module.battle.StageType _stage_type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"stage_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public game.module.battle.StageType stage_type
    {
      get { return _stage_type; }
      set { _stage_type = value; }
    }
    /// <summary>
    /// Nested two deep: for example, two wrappers of three items each encode as two tag-4 messages,
    /// each containing three tag-1 item messages. Readonly, and appended to on deserialize.
    /// </summary>
    private readonly global::System.Collections.Generic.List<game.module.battle.IOSweepChapterOneReward> _stage_reward = new global::System.Collections.Generic.List<game.module.battle.IOSweepChapterOneReward>();
    [global::ProtoBuf.ProtoMember(4, Name=@"stage_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<game.module.battle.IOSweepChapterOneReward> stage_reward
    {
      get { return _stage_reward; }
    }
    
    /// <summary>
    /// Flat list at tag 5. Empty lists write nothing, so an absent list and an empty list read back
    /// the same.
    /// </summary>
    private readonly global::System.Collections.Generic.List<game.module.question.ProtoItemInfoRaw> _other_reward = new global::System.Collections.Generic.List<game.module.question.ProtoItemInfoRaw>();
    [global::ProtoBuf.ProtoMember(5, Name=@"other_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<game.module.question.ProtoItemInfoRaw> other_reward
    {
      get { return _other_reward; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Declares a protobuf-net message with the chapter_index, stage_index and stage_type trio at tags
 * 1 to 3, matching C2SStartStageBattle. It is followed by a repeated reward_item list of
 * ProtoItemInfoRaw at tag 4.
 */
using System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CStartStageBattle")]
  public class S2CStartStageBattle : global::ProtoBuf.IExtensible
  {
    public S2CStartStageBattle() {}
    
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
    /// <summary>
    /// The enum is written as the varint of its underlying value, and being required, even its zero
    /// member is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"stage_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public game.module.battle.StageType stage_type
    {
      get { return _stage_type; }
      set { _stage_type = value; }
    }
    /// <summary>
    /// Readonly and never null. Each item is written as its own nested message, and an empty list
    /// adds no bytes, so a receiver cannot tell an empty list from a missing one. Deserializing
    /// into a reused instance appends to the existing items.
    /// </summary>
    private readonly global::System.Collections.Generic.List<game.module.question.ProtoItemInfoRaw> _reward_item = new global::System.Collections.Generic.List<game.module.question.ProtoItemInfoRaw>();
    [global::ProtoBuf.ProtoMember(4, Name=@"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<game.module.question.ProtoItemInfoRaw> reward_item
    {
      get { return _reward_item; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

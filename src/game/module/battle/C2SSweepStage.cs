/*
 * Declares a protobuf-net message naming a stage by chapter_index, stage_index and stage_type, and
 * adding a required count. S2CSweepStage has the same three stage fields at the same tags, so the
 * two must change together.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SSweepStage")]
  public class C2SSweepStage : global::ProtoBuf.IExtensible
  {
    public C2SSweepStage() {}
    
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
    /// The enum is written as its underlying number in varint form.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"stage_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public game.module.battle.StageType stage_type
    {
      get { return _stage_type; }
      set { _stage_type = value; }
    }
    private int _count;
    /// <summary>
    /// Required, so 0 is written rather than omitted. Nothing here bounds the value, so any range
    /// check has to happen where the message is built or read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

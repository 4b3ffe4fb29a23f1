/*
 * Declares a protobuf-net message for one stage: a required stage_id and star, plus three optional
 * counters that are left out of the output while they are 0. It is the element type of
 * IOChapterRecord.stage_list and the type of S2CEndStage.new_record.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IOStageRecord")]
  public class IOStageRecord : global::ProtoBuf.IExtensible
  {
    public IOStageRecord() {}
    
    private int _stage_id;
    /// <summary>
    /// Required, so it is written even when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"stage_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stage_id
    {
      get { return _stage_id; }
      set { _stage_id = value; }
    }
    private int _star;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }
    private int _attack_count;
    /// <summary>
    /// Optional with default 0: a value of 0 is not written, and a missing field reads back as 0,
    /// so the two cases cannot be told apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"attack_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attack_count
    {
      get { return _attack_count; }
      set { _attack_count = value; }
    }
    private int _last_attack_time;
    /// <summary>
    /// Kept as a 32-bit int, so it holds only values within the int range.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"last_attack_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int last_attack_time
    {
      get { return _last_attack_time; }
      set { _last_attack_time = value; }
    }
    private int _reset_count;
    /// <summary>
    /// Same rule as attack_count: 0 is dropped from the output.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"reset_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reset_count
    {
      get { return _reset_count; }
      set { _reset_count = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

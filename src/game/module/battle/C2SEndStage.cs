/*
 * Declares a protobuf-net message that names a stage by chapter_index, stage_index and stage_type,
 * with a required is_win flag and two optional ints. The four required fields are written on every
 * serialize. star_count and is_interrupt are left off the wire while they equal 0, and a reader
 * that gets no value for them sees 0.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SEndStage")]
  public class C2SEndStage : global::ProtoBuf.IExtensible
  {
    public C2SEndStage() {}
    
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
    /// The StageType enum is encoded as the varint of its underlying number.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"stage_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public game.module.battle.StageType stage_type
    {
      get { return _stage_type; }
      set { _stage_type = value; }
    }
    
    private bool _is_win;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"is_win", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_win
    {
      get { return _is_win; }
      set { _is_win = value; }
    }
    private int _star_count;
    /// <summary>
    /// Optional with default 0: setting 0 and never setting it produce the same bytes, so a
    /// receiver cannot tell them apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"star_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int star_count
    {
      get { return _star_count; }
      set { _star_count = value; }
    }
    private int _is_interrupt;
    /// <summary>
    /// An int, not a bool, so any value is carried; only 0 is dropped from the output.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"is_interrupt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int is_interrupt
    {
      get { return _is_interrupt; }
      set { _is_interrupt = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

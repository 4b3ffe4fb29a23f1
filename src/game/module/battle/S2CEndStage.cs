/*
 * Declares a protobuf-net message whose first four fields match C2SEndStage (chapter_index,
 * stage_index, stage_type, is_win), followed by six optional fields. The optional ints and the
 * bool are dropped from the output while they hold their defaults, and new_record is dropped while
 * null. A reader therefore sees 0, false or null for anything not sent.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEndStage")]
  public class S2CEndStage : global::ProtoBuf.IExtensible
  {
    public S2CEndStage() {}
    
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
    
    private bool _is_win;
    /// <summary>
    /// Required, so a false result is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"is_win", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_win
    {
      get { return _is_win; }
      set { _is_win = value; }
    }
    /// <summary>
    /// Null by default. When null, nothing is written at tag 5 and readers get null back, so check
    /// it before reading its fields. When set, the whole IOStageRecord is written as a nested
    /// message.
    /// </summary>
    private game.module.battle.IOStageRecord _new_record = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"new_record", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public game.module.battle.IOStageRecord new_record
    {
      get { return _new_record; }
      set { _new_record = value; }
    }
    private int _next_chapter_index;
    /// <summary>
    /// The next chapter and stage ints are omitted while 0, so chapter 0, stage 0 cannot be told
    /// apart from no next position on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"next_chapter_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int next_chapter_index
    {
      get { return _next_chapter_index; }
      set { _next_chapter_index = value; }
    }
    private int _next_stage_index;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"next_stage_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int next_stage_index
    {
      get { return _next_stage_index; }
      set { _next_stage_index = value; }
    }
    /// <summary>
    /// The explicit default(bool) initializer matches the DefaultValue attribute, so false is never
    /// written.
    /// </summary>
    private bool _next_chapter_open = default(bool);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"next_chapter_open", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool next_chapter_open
    {
      get { return _next_chapter_open; }
      set { _next_chapter_open = value; }
    }
    private int _is_interrupt;
    /// <summary>
    /// Same int shape as C2SEndStage.is_interrupt, but at tag 9 instead of 6; only 0 is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"is_interrupt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int is_interrupt
    {
      get { return _is_interrupt; }
      set { _is_interrupt = value; }
    }
    private int _reward_gold;
    /// <summary>
    /// Optional int, dropped when 0. The int range limits the amount, and a negative value would
    /// cost ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"reward_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reward_gold
    {
      get { return _reward_gold; }
      set { _reward_gold = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

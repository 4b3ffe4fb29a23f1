/*
 * Declares a protobuf-net message for one chapter: a required chapter_id, a repeated list of
 * nested IOStageRecord messages, a repeated list of bools, two required time ints and a required
 * is_reward_get flag. IOMapList holds a list of these at its tag 5.
 */
using System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IOChapterRecord")]
  public class IOChapterRecord : global::ProtoBuf.IExtensible
  {
    public IOChapterRecord() {}
    
    private int _chapter_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chapter_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chapter_id
    {
      get { return _chapter_id; }
      set { _chapter_id = value; }
    }
    /// <summary>
    /// Each stage is written as a length-prefixed nested message under tag 2, and list order is
    /// kept on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<game.module.battle.IOStageRecord> _stage_list = new global::System.Collections.Generic.List<game.module.battle.IOStageRecord>();
    [global::ProtoBuf.ProtoMember(2, Name=@"stage_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<game.module.battle.IOStageRecord> stage_list
    {
      get { return _stage_list; }
    }
    
    /// <summary>
    /// Not packed, so each bool costs two bytes, one for the tag and one for the value; for
    /// example, four entries add eight bytes. Deserialization appends, so the list keeps any
    /// entries already present.
    /// </summary>
    private readonly global::System.Collections.Generic.List<bool> _box_award = new global::System.Collections.Generic.List<bool>();
    [global::ProtoBuf.ProtoMember(3, Name=@"box_award", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<bool> box_award
    {
      get { return _box_award; }
    }
    
    private int _limit_start_time;
    /// <summary>
    /// Both time fields are required plain ints, written even when 0 and limited to the int range.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"limit_start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int limit_start_time
    {
      get { return _limit_start_time; }
      set { _limit_start_time = value; }
    }
    private int _limit_end_time;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"limit_end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int limit_end_time
    {
      get { return _limit_end_time; }
      set { _limit_end_time = value; }
    }
    private bool _is_reward_get;
    /// <summary>
    /// Required, so false is written explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"is_reward_get", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_reward_get
    {
      get { return _is_reward_get; }
      set { _is_reward_get = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

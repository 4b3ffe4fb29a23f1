/*
 * Declares a protobuf-net message holding only a required chapter_index and stage_index. Unlike
 * the other stage requests in this namespace, it has no stage_type field.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SResetStage")]
  public class C2SResetStage : global::ProtoBuf.IExtensible
  {
    public C2SResetStage() {}
    
    private int _chapter_index;
    /// <summary>
    /// Both ints are required and encoded as plain varints, so 0 is still written and a negative
    /// value takes ten bytes. Tag numbers, not names, must stay in step with the peer.
    /// </summary>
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
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

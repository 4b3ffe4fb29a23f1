/*
 * Declares a protobuf-net message with no declared fields, so it serializes to zero bytes unless
 * unknown fields were kept.
 */
using System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2COpenStageBox")]
  public class S2COpenStageBox : global::ProtoBuf.IExtensible
  {
    public S2COpenStageBox() {}
    /// <summary>
    /// Filled only when unknown fields arrive.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

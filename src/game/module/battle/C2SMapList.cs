/*
 * Declares a protobuf-net message with no fields, so it serializes to zero bytes unless unknown
 * fields were kept in its extension slot.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SMapList")]
  public class C2SMapList : global::ProtoBuf.IExtensible
  {
    public C2SMapList() {}
    /// <summary>
    /// Holds fields that were read but are not declared here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Protobuf message carrying one required command string at tag 1. Unlike most strings in these
 * messages, it starts as null rather than empty, so a new instance has no command until cmd is
 * assigned.
 */
using System;
using ProtoBuf;

namespace game.module.gm
{
    [Serializable, ProtoContract(Name = @"C2SGmCmd")]
    public class C2SGmCmd : IExtensible
    {
        private string _cmd;
        [ProtoMember(1, IsRequired = true, Name = @"cmd", DataFormat = DataFormat.Default)]
        public string cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

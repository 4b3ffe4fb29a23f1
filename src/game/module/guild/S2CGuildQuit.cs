using System;
using ProtoBuf;

namespace game.module.guild
{
    /// <summary>
    /// Carries one required integer, choose_type, from server to client. Being required, it is
    /// written even when 0, as key 0x08 then 0x00.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CGuildQuit")]
    public class S2CGuildQuit : IExtensible
    {
        private int _choose_type;
        [ProtoMember(1, IsRequired = true, Name = @"choose_type", DataFormat = DataFormat.TwosComplement)]
        public int choose_type
        {
            get { return _choose_type; }
            set { _choose_type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

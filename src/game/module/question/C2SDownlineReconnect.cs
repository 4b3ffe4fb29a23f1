using System;
using ProtoBuf;

namespace game.module.question
{
    /// <summary>
    /// Sends one required long, in_game_session_id. It is a plain varint: 300 encodes as 08 AC 02,
    /// and a negative value takes ten bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SDownlineReconnect")]
    public class C2SDownlineReconnect : IExtensible
    {
        private long _in_game_session_id;
        [ProtoMember(1, IsRequired = true, Name = @"in_game_session_id", DataFormat = DataFormat.TwosComplement)]
        public long in_game_session_id
        {
            get { return _in_game_session_id; }
            set { _in_game_session_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

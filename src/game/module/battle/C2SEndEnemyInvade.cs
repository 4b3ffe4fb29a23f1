/*
 * Reports only is_win, as required bool field 1. false is still sent, as bytes 08 00, and true is
 * sent as 08 01.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SEndEnemyInvade")]
    public class C2SEndEnemyInvade : IExtensible
    {
        private bool _is_win;
        [ProtoMember(1, IsRequired = true, Name = @"is_win", DataFormat = DataFormat.Default)]
        public bool is_win
        {
            get { return _is_win; }
            set { _is_win = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

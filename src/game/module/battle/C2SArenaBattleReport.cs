using System;
using ProtoBuf;

namespace game.module.battle
{
    /// <summary>
    /// battle_report_id is copied from the record's battle_report_id (IOArenaRecordItem); int, like the
    /// other ids that the arena requests carry.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SArenaBattleReport")]
    public class C2SArenaBattleReport : IExtensible
    {
        private int _battle_report_id;
        [ProtoMember(1, IsRequired = true, Name = @"battle_report_id", DataFormat = DataFormat.TwosComplement)]
        public int battle_report_id
        {
            get { return _battle_report_id; }
            set { _battle_report_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * A protobuf-net message pairing a required int, hero_template_id at tag 1, with a required
 * string, player_name at tag 2. Both are written on every serialization.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"PushKnockBoxHero")]
    public class PushKnockBoxHero : IExtensible
    {
        private int _hero_template_id;
        private string _player_name = string.Empty;
        [ProtoMember(1, IsRequired = true, Name = @"hero_template_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_template_id
        {
            get { return _hero_template_id; }
            set { _hero_template_id = value; }
        }
        /// <summary>
        /// The string is written as length-prefixed UTF-8. Starting from string.Empty lets a new
        /// instance encode as 08 00 12 00.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"player_name", DataFormat = DataFormat.Default)]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Carries a single string, content, as required length-prefixed field 1, encoded in UTF-8.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SChatPvp")]
    public class C2SChatPvp : IExtensible
    {
        /// <summary>
        /// Has no initializer, so content starts null, unlike BeanPvpTeamPlayer.name, which starts
        /// empty.
        /// </summary>
        private string _content;
        [ProtoMember(1, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/// <summary>
/// The battle schemes of the dynamicLoad scene, by LongExistManager's scene id.
/// </summary>
public class SchemeManager
{
    public class STAGE
    {
        /// <summary>
        /// A stage started from the stage map (WorldCore.StartBattle).
        /// </summary>
        public const int ELITE_STAGE = 102;
        /// <summary>
        /// The craft scene (CraftStatus).
        /// </summary>
        public const int CRAFT_STAGE = ConstGame.CRAFT_ID;
    }
}

namespace Data
{
    /// <summary>
    /// RankPanel names its request codes as Data.ClientNetEvent. Each member takes its value from
    /// the global ClientNetEvent, so the name (the messenger key) and the code are the same.
    /// </summary>
    public enum ClientNetEvent
    {
        C2SViewArenaPanel = global::ClientNetEvent.C2SViewArenaPanel,
        C2SRank = global::ClientNetEvent.C2SRank,
    }
}

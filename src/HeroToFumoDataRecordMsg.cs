/// <summary>
/// Messenger payload: the hero screen has recorded the equipment it sends to the enchant screen. The listeners read no field; the message itself is the news.
/// </summary>
public struct HeroToFumoDataRecordMsg
{
}

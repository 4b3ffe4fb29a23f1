/// <summary>
/// Messenger payload: the material counts on the enchant screen must be reset. The listeners read no field; the message itself is the news.
/// </summary>
public struct FuMoResetMaterialNumberMsg
{
}

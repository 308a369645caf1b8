/// <summary>
/// Integer word keys for the confirm and offline reward texts.
/// </summary>
public static class ETcWord
{
    public const int confirm = 10;
    public const int offline_reward = 90000020;
    public const int offline_reward_result = 90000021;
}

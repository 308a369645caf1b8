/*
 * Maps integer keys to quest entries, each with a factor and a reward parsed from text.
 */
using System.Collections.Generic;

public class QuestDB
{
    public Dictionary<int, QuestValueDB>   Value = new Dictionary<int, QuestValueDB>();   
}

public class QuestValueDB
{
    public int      Factor;
    public int      Reward;
    public QuestValueDB(string factor, string reward)
    {
        // int.Parse throws on null or non-numeric text, so a malformed table cell fails here.
        Factor = int.Parse(factor);
        Reward = int.Parse(reward);
    }
}

/*
 * Holds the text of one localized word for each language.
 */
using System.Collections.Generic;

public class LocalizeDB
{
    public Dictionary<eLang, string> Word = new Dictionary<eLang, string>();
}

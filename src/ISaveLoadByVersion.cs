/*
 * Versioned save and load: Save writes into a dictionary keyed by data key, and Load reads
 * string-keyed data.
 */
using System.Collections.Generic;

public interface ISaveLoadByVersion
{
    void Save(Dictionary<UserProperty.eDataKey, object> wholeSaveData);
    void Load(Dictionary<string, object> wholeLoadData);
}

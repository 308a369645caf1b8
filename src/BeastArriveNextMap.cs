/*
 * Keeps one broadcaster per beast and fires it when that beast reaches the next map. Subscribe
 * creates it, the indexer returns it or null, and UnregisterBeast drops it.
 */
using System;
using System.Collections.Generic;

public class BeastArriveNextMap
{
  public BeastArriveNextMap()
  {
    onArriveNextMapMics = new Dictionary<Beast, Broadcaster.MIC>();
  }

  public Broadcaster this[Beast beast]
  {
    get
    {
      if (onArriveNextMapMics.ContainsKey(beast) == false)
        return null;
      return onArriveNextMapMics[beast].Broadcaster;
    }
  }

  public void SubscribeWithMapSwapper(Beast beast)
  {
  }

  public void Subscribe(Beast beast, Action listenToBeastArriveNextMap)
  {
    // A later Subscribe for an already registered beast is ignored, so its listener is never
    // attached.
    if(onArriveNextMapMics.ContainsKey(beast))
      return;
    
    Broadcaster.MIC mic = new Broadcaster.MIC();
    
    mic.Broadcaster.Subscribe(listenToBeastArriveNextMap);
    onArriveNextMapMics.Add(beast, mic);
  }

  public void UnregisterBeast(Beast beast)
  {
    if (onArriveNextMapMics.ContainsKey(beast) == false)
      return;

    onArriveNextMapMics.Remove(beast);
  }

  public void ArriveNextMap(Beast beast)
  {
    // The beast must be registered; an unknown key throws KeyNotFoundException.
    onArriveNextMapMics[beast].Say();
  }

  private Dictionary<Beast, Broadcaster.MIC> onArriveNextMapMics;
}

/*
 * Pairs a stage number with whether its boss was cleared. The factory builds a new list of eleven
 * uncleared entries: stage 100, then every 200 from 200 to 2000. Each caller gets its own list to
 * change.
 */
using System.Collections.Generic;
using UnityEngine;


public class BossClear {
    public int Stage;
    public bool IsClear;

    public BossClear(int stage, bool isClear) {
        Stage = stage;
        IsClear = isClear;
    }

    public static List<BossClear> CreateBossClearContainer() {
        List<BossClear> container = new List<BossClear>();

        container.Add(new BossClear(100, false));
        container.Add(new BossClear(200, false));
        container.Add(new BossClear(400, false));
        container.Add(new BossClear(600, false));
        container.Add(new BossClear(800, false));
        container.Add(new BossClear(1000, false));
        container.Add(new BossClear(1200, false));
        container.Add(new BossClear(1400, false));
        container.Add(new BossClear(1600, false));
        container.Add(new BossClear(1800, false));
        container.Add(new BossClear(2000, false));

        return container;
    }

}

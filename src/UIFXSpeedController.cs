/*
 * Records each child particle system's starting simulation speed once, inactive ones included, and
 * on every enable sets its speed to that stored value divided by Time.timeScale.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIFXSpeedController : MonoBehaviour
{
    Dictionary<ParticleSystem, float> fxSpeedDic = new Dictionary<ParticleSystem, float>();
    List<ParticleSystem> fxList = new List<ParticleSystem>();
    float speedDefault;
    bool isInitialized = false;
    void Initialize()
    {
        var fxs = gameObject.GetComponentsInChildren<ParticleSystem>(true);
        System.Array.ForEach(fxs, fx =>
        {
            fxSpeedDic.Add(fx, fx.main.simulationSpeed);
            fxList.Add(fx);
        });
        isInitialized = true;
    }

    private void OnEnable()
    {
        if (!isInitialized)
        {
            Initialize();
        }
        for (int i = 0; i < fxList.Count; i++)
        {
            var m = fxList[i].main;
            // Dividing the stored speed, not the current one, stops repeated enables from
            // compounding; for example, 1.5 at timeScale 0.5 gives 3.
            var speed = fxSpeedDic[fxList[i]]/Time.timeScale;
            m.simulationSpeed = speed;
        }
    }
}

/*
 * Adds no members of its own, so all its behaviour comes from UIScenarioLearn.
 */
using UnityEngine;

public class UIScenarioLearnLock : UIScenarioLearn
{
}

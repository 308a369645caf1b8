/*
 * A scenario subclass whose only member is an empty constructor.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScenarioWaitForGetGold : UIScenario
{
    public UIScenarioWaitForGetGold()
    {
    }
}

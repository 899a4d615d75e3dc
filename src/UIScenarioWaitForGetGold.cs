/*
 * Defines an episode type that adds nothing to UIScenario's behavior.
 */
using UnityEngine;

public class UIScenarioWaitForGetGold : UIScenario
{
    public UIScenarioWaitForGetGold()
    {
    }
}

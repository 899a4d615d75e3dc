/*
 * An empty Unity component with no members and no behaviour.
 */
using UnityEngine;

public class UIShopIAPPartGrowthItem : MonoBehaviour
{
}

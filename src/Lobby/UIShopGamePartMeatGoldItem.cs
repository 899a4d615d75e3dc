/*
 * An empty Unity component; it declares nothing and runs nothing.
 */
using UnityEngine;

public class UIShopGamePartMeatGoldItem : MonoBehaviour
{
}

/*
 * An empty Unity component: it declares no fields and runs nothing.
 */
using UnityEngine;

public class UIEquipSetSlot : MonoBehaviour
{
}

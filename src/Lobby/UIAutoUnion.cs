/*
 * An empty Unity component: no fields, no methods, no behaviour.
 */
using UnityEngine;

public class UIAutoUnion : MonoBehaviour
{
}

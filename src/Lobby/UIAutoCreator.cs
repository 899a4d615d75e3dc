/*
 * An empty Unity component with no fields and no code.
 */
using UnityEngine;

public class UIAutoCreator : MonoBehaviour
{
}

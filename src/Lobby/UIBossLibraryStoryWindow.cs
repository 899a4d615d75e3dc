/*
 * An empty Unity component: it has no fields or methods.
 */
using UnityEngine;

public class UIBossLibraryStoryWindow : MonoBehaviour
{
}

/*
 * Declares a MonoBehaviour component with no fields, methods or behavior.
 */
using UnityEngine;

public class MobileDisableAutoSwitchControls : MonoBehaviour
{
}

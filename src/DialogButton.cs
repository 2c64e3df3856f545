/*
 * An empty MonoBehaviour; it adds no behaviour to its object.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour
{
}

/*
 * Empty component that serves only as a host for DataContext coroutines.
 */
using UnityEngine;

public class DataContextProxy : MonoBehaviour
{
}

/*
 * Holds one integer, stackType, which is 1 unless set in the Inspector.
 */
using UnityEngine;

public class StackType : MonoBehaviour
{
    public int stackType = 1;
}

/*
 * Empty MonoBehaviour with an empty constructor and no fields or logic.
 */
using UnityEngine;


public class unuseds : MonoBehaviour
{

public unuseds ()
{
}
}

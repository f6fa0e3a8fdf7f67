/*
 * Serializable MonoBehaviour base with empty, overridable Start, Update and Main hooks.
 */
using System;
using UnityEngine;
[Serializable()]
public class MainBehaviour : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }

}

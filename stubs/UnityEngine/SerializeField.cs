// Stand-in for UnityEngine.SerializeField: a non-public field that Instantiate copies too.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}

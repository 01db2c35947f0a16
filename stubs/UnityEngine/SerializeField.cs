// Stand-in for UnityEngine.SerializeField (Unity engine): marks a private field as serialized, no effect here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}

using UnityEngine;

namespace WelbeVo
{
    /// <summary>
    /// High level representation of storage system, found by <see cref="PriledexUnit.Storage"/> on the PriledexUnit
    /// object or its children.
    /// </summary>
    public class StorageManager : MonoBehaviour
    {
    }
}

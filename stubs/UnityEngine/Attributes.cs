// Plain stand-in for the Unity engine: the attributes the scripts carry, and one placeholder type
// in each namespace of Unity's script runtime that the scripts name in using lines.
using System;

namespace UnityEngine
{
    // Adds the required components when the script is added.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public sealed class ExecuteInEditMode : Attribute { }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.UI { internal static class Placeholder { } }
namespace UnityScript { internal static class Placeholder { } }
namespace UnityScript.Lang { internal static class Placeholder { } }
namespace Boo.Lang { internal static class Placeholder { } }

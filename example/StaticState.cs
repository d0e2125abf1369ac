// A new run of the program starts with the game's static fields as a fresh launch has them
// (Unity gives each run a fresh domain): each is cleared and its class's static initializer runs
// again, reading the PlayerPrefs of this run. The stand-ins' own state is reset by the host.
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace Example
{
    static class StaticState
    {
        static readonly string[] standIns = { "UnityEngine", "DG", "AVOSCloud", "Oculus.Platform" };

        /// <summary>Reflection will not run a type initializer twice, so a small method calls it.</summary>
        static void Rerun(ConstructorInfo initializer)
        {
            var method = new DynamicMethod("Relaunch", null, Type.EmptyTypes, initializer.Module, true);
            var il = method.GetILGenerator();
            il.Emit(OpCodes.Call, initializer);
            il.Emit(OpCodes.Ret);
            ((Action)method.CreateDelegate(typeof(Action)))();
        }

        public static void Relaunch()
        {
            var types = typeof(SelectManager).Assembly.GetTypes()
                .Where(t => !t.IsGenericTypeDefinition && t != typeof(OVRTouchpad) && !standIns.Any(n => (t.Namespace ?? "").StartsWith(n)));
            foreach (var type in types)
            {
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                if (type.TypeInitializer != null) Rerun(type.TypeInitializer);
            }
        }
    }
}

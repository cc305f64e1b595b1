using System;
using System.Configuration;
using System.Linq;
using System.Reflection;

namespace Tests
{
    /// <summary>
    /// The program opens one suite, or one module screen, a process, and the impedance and DPOAE modules
    /// keep their logic, settings, licences and messages in static instances that stay subscribed to that
    /// screen and hold the settings folder it read. A host that opens their screens first empties them,
    /// as a new process starts.
    /// </summary>
    internal static class NewProcess
    {
        private static readonly string[] Modules = { "ZALNERO.Titan.Suite.Impedance", "ZALNERO.DPOAE" };

        public static void Start()
        {
            Type[] types;
            try
            {
                types = typeof(ZALNERO.Titan.Suite.Impedance.Main.MainImpControl).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types; // the WPF views' types do not load under Mono
            }
            foreach (Type type in types.Where(t => t != null && t.Namespace != null && Modules.Any(t.Namespace.StartsWith)))
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                    if (field.FieldType == type && !field.IsInitOnly && !field.IsLiteral && !typeof(ApplicationSettingsBase).IsAssignableFrom(type))
                        field.SetValue(null, null);
        }
    }
}

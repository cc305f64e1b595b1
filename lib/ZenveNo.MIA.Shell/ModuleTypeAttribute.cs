using System;

namespace ZenveNo.MIA.Shell
{
    /// <summary>
    /// Describes a module class to the older host program, which lists the modules by it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleTypeAttribute : Attribute
    {
        public string FrameworkVersion { get; set; }
        public string Product { get; set; }
        public string Version { get; set; }
        public string Manufacturer { get; set; }
        public int Priority { get; set; }
    }
}

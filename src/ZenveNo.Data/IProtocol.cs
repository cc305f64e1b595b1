/*
 * Contract for a protocol record: name, Guid, print template ID, region and state flags, of which
 * ReadOnly, FactoryProtocol and Visible are get-only.
 */
using System;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.Data
{
    public interface IProtocol
    {
        string Name { get; set; }
        bool ReadOnly { get; }
        Guid Guid { get; }
        string PrintTemplateID { get; set; }
        RegionCode Region { get; set; }
        bool FactoryProtocol { get; }
        bool Visible { get; }
        bool Temporary { get; set; }
        bool CurrentProtocol { get; set; }

    }
}

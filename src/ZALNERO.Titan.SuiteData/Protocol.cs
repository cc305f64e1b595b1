/*
 * Wraps one protocol stored in a module: the constructor asks the module's IModuleCombined
 * interface for the test names under this GUID and builds one Test per name. ModuleId is read
 * through the current module, so reassigning Module changes it.
 */
namespace ZALNERO.Titan.SuiteData {
  using System;
  using System.Collections.Generic;

  using ZenveNo.GeneralHardware.DeviceSync;
  using ModuleId = ZenveNo.DatabaseInterface.ModuleId;
  using ZenveNo.ModuleControlInterface;

  /// <summary>
  /// Represents a protocol stored in a module, with the list of its tests.
  /// </summary>
  public class Protocol {
    private IModule module;

    private readonly string name;

    private readonly Guid guid;

    private readonly List<Test> tests = new List<Test>();

    public Protocol(IModule module, Guid guid, string name) {
      this.module = module;
      this.name = name;
      this.guid = guid;

      // Tests are numbered 0, 1, 2… in the order GetTestList returns them, and Test.HasData passes
      // this index back to the module.
      var testIndex = 0;

      var protocolTests = module.GetInterface<IModuleCombined>().GetTestList(guid);
      foreach (var testName in protocolTests) {
        tests.Add(new Test(this, testIndex++) {
          Name = testName
        });
      }
    }

    public ModuleId ModuleId {
      get { return module.ModuleId; }
    }

    public IModule Module {
      get { return module; }
      // Tests copy Module when the constructor creates them, so setting it here later does not
      // update them.
      set { module = value; }
    }



    public string Name {
      get { return name; }
    }

    public Guid Guid {
      get { return guid; }
    }

    public List<Test> Tests { get { return tests; } }

    public override string ToString() {
      return Name;
    }
  }
}

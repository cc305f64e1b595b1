namespace ZALNERO.Titan.SuiteData {
  using System;
  using System.Collections.Generic;
  using System.Xml;

  using ZenveNo.GeneralHardware.DeviceSync;
  using ZenveNo.ModuleControlInterface;
  using ZenveNo.XmlTools;

  /// <summary>
  /// Содержит информацию о тесте из состава одного из протоколов в составе таблички.
  /// </summary>
  public class Test {
    private readonly Guid protocolGuid;
    private readonly int index;
    private Protocol protocol;

    public Test(XmlElement root, Func<Guid, int> indexProvider) {
      Name = root.InnerText;
      // Missing attributes fall back to ModuleId.None and an empty GUID.
      ModuleId = XmlHelper.ReadValue(root, "@ModuleId", ZenveNo.DatabaseInterface.ModuleId.None);
      protocolGuid = XmlHelper.ReadValue(root, "@Protocol", Guid.Empty);
      // The index is not stored in XML; it comes from the caller in load order, as in
      // CombinedProtocol.
      index = indexProvider(protocolGuid);
    }

    public Test(Protocol protocol, int index) {
      this.protocol = protocol;
      this.index = index;
      protocolGuid = protocol.Guid;
      // Module is read before ModuleId because the id is taken from the module, which must not be
      // null.
      Module = protocol.Module;
      ModuleId = Module.ModuleId;
    }

    /// <summary>
    /// Название теста
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// Адрес модуля, в котором находится протокол.
    /// </summary>
    public ZenveNo.DatabaseInterface.ModuleId ModuleId { get; private set; }
    /// <summary>
    /// Ссылка на модуль, в котором записан данный протокол. Параметр не сериализуется, и может быть загружен только из станции
    /// </summary>
    public IModule Module { get; private set; }
    /// <summary>
    /// Ссылка на протокол экземпляра модуля, связанный с данным тестом
    /// </summary>
    public Protocol Protocol {
      get { return protocol; }
    }

    public int Index {
      get { return index; }
    }

    public override string ToString() {
      return Name;
    }

    public void Save(XmlElement root) {
      XmlHelper.WriteAttribute(root, "ModuleId", ModuleId);
      XmlHelper.WriteAttribute(root, "Protocol", protocolGuid);

      root.InnerText = Name;
    }

    internal void MapToModule(Dictionary<Guid, Protocol> moduleProtocols) {
      // On a miss TryGetValue sets protocol to null and Module keeps its previous value.
      if (moduleProtocols.TryGetValue(protocolGuid, out protocol))
        Module = protocol.Module;
    }

    internal Guid ProtocolGuid {
      get { return protocolGuid; }
    }

    public bool HasData() {
      // Without a mapped module the test reports no data instead of failing; a module without
      // IModuleCombined is not handled here.
      return ((Module != null) && (Module.GetInterface<IModuleCombined>().HasData(index)));
    }
  }

}

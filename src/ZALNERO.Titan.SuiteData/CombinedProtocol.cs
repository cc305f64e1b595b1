namespace ZALNERO.Titan.SuiteData {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Xml;

  using ZenveNo.CommonTools.CollectionTools;
  using ZenveNo.GeneralHardware.DeviceSync;
  using ModuleId = ZenveNo.DatabaseInterface.ModuleId;
  using ZenveNo.XmlTools;

  /// <summary>
  /// Описывает объединённый протокол состоящий из всех выбранных тестов.
  /// </summary>
  public class CombinedProtocol : IFormattable {
    #region Creation
    /// <summary>
    /// Конструктор для десериализации из XML
    /// </summary>
    /// <param name="root"></param>
    internal CombinedProtocol(XmlElement root) {
      name = root.GetAttribute("Name");
      Guid = XmlHelper.ReadValue(root, "@Guid", Guid.Empty);
      PrintTempletId = XmlHelper.ReadValue(root, "@PrintTempletId", "");

      // Counters start empty per load, so indexes restart at zero for every deserialized combined
      // protocol.
      var indexes = new SimpleDictionary<Guid, int>();

      // Each test gets its position as a running count per protocol GUID, in document order: three
      // tests of one protocol then one of another get 0, 1, 2 and 0. The order of Test elements in
      // the XML therefore decides which module test each index refers to.
      tests = new LinkedList<Test>(
        from testElement in XmlHelper.SelectNodes(root, "Test").OfType<XmlElement>()
        select new Test(testElement, protocolGuid => indexes[protocolGuid]++));
    }

    public CombinedProtocol(string name, ModuleId module) {
      moduleid = module;
      this.name = name;
      virtualMode = false;
      Guid = Guid.NewGuid();
      PrintTempletId = "";
    }

    /// <summary>
    /// Создаёт виртуальный комбинированный протокол соместимый по GUID с указанным.<para/>
    /// Данный протокол создаётся напрямую без использования драйвера CombinedTest. Используется для целей совместимости
    /// в системе вывода при подключении к системе данных протоколов напрямую, без модуля CombinedTest.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="protocol"></param>
    internal CombinedProtocol(string name, Protocol protocol) {
      moduleid = protocol.ModuleId;
      this.name = name;
      // Reusing the protocol GUID lets this virtual instance compare equal to a real combined
      // protocol with the same GUID.
      Guid = protocol.Guid;
      virtualMode = true;
      protocols.Add(protocol);
      // The virtual protocol copies the module protocol's own tests, so their indexes already
      // match the module.
      tests = new LinkedList<Test>(protocol.Tests);
      PrintTempletId = "";
    }
    #endregion Creation

    #region Public Properties
    public string Name
    {
      get { return name; }
      set { name = value; }
    }


    public Guid Guid {
      get;
      private set;
    }

    /// <summary>
    /// Описывает виртуальный объединённый протокол. Виртуальный протокол участвует при мэппинге на результат
    /// и является совместимым с обычными протоколами, созданными модулем CombinedTest, но не требует наличия модуля,
    /// в отличие от обычных протоколов. Создаётся только в ответственных протоколов и является аналогом реальных протоколов
    /// с тем же GUID.
    /// </summary>
    public bool IsVirtual {
      get { return virtualMode; }
    }

    public ZenveNo.DatabaseInterface.ModuleId ModuleID {
      get { return moduleid; }
    }
    #endregion Public Properties    

    #region Private Members
    private string name;

    private readonly bool virtualMode;

    private ZenveNo.DatabaseInterface.ModuleId moduleid;
    #endregion Private Members

    #region Public Members
    public override string ToString() {
      return name;
    }

    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      // A bare Guid compares equal to a protocol with that GUID, so lookups by GUID can match this
      // object.
      if (obj is Guid)
        return Guid.Equals(obj);

      var o = obj as CombinedProtocol;
      if (o == null) return false;
      return Guid.Equals(o.Guid);
    }

    /// <summary>
    /// Hash uses only the GUID, matching Equals; the name may change without moving the object in
    /// hashed collections.
    /// </summary>
    public override int GetHashCode() {
      return Guid.GetHashCode();
    }

    public void Save(XmlElement root) {
      root.SetAttribute("Name", Name);
      XmlHelper.WriteAttribute(root, "Guid", Guid);

      #region Write Tests
      // Tests are written in list order, which the loading constructor relies on to rebuild
      // per-protocol indexes.
      foreach (var test in tests)
        test.Save(XmlHelper.AddElement(root, "Test"));
      #endregion

      XmlHelper.WriteAttribute(root, "PrintTempletId", PrintTempletId);
    }
    
    public string ToString(string format, IFormatProvider formatProvider) {
      return "";
    }
    #endregion Public Members

    private LinkedList<Test> tests = new LinkedList<Test>();

    private List<Protocol> protocols = new List<Protocol>();

    public LinkedList<Test> Tests {
      get { return tests; }
      // The setter copies the given sequence, so later changes to the caller's collection are not
      // seen here.
      set { tests = new LinkedList<Test>(value); }
    }

    public IEnumerable<Protocol> Protocols {
      get { return protocols; }
      set { protocols = new List<Protocol>(value); }
    }

    public string PrintTempletId {
      get;
      set;
    }

    /// <summary>
    /// Вызывается при подключении к станции в процессе привязки протоколов к модулям.
    /// </summary>
    /// <param name="moduleProtocols">Словарь охватывающий совокупность всех протоколов, загруженных в станции
    /// и ключом для которых является GUID протокола</param>
    internal void MapToModule(Dictionary<Guid, Protocol> moduleProtocols) {
      foreach (var test in tests) {
        test.MapToModule(moduleProtocols);
        // After the loop the module id is that of the last test; with no tests it keeps its
        // previous value.
        moduleid = test.ModuleId;
      }
      // Tests whose GUID was not found keep a null protocol, so the distinct list can contain
      // null.
      Protocols = (from test in Tests
                   select test.Protocol).Distinct();
    }
  }
}

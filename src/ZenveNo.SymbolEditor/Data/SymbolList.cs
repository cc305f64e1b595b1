using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZenveNo.XmlTools;

namespace ZenveNo.SymbolEditor.Data
{
    /// <summary>
    /// This class represents a set of symbols.
    /// </summary>
    public class SymbolList
    {
        /// <summary>
        /// If the symbol list is already loaded, it cannot be loaded again, before it has been reset.
        /// </summary>
        private bool loaded = false;
        /// <summary>
        ///  Name of the symbol list.
        /// </summary>
        private string name = "";
        /// <summary>
        /// Path to the symbol list.
        /// </summary>
        private string path = "";
        /// <summary>
        /// Dictionary of symbols.
        /// Key is generated from the dataitems.
        /// </summary>
        public Dictionary<string, IASymbol> symbols = new Dictionary<string, IASymbol>();
        /// <summary>
        /// FullPath for cache.
        /// </summary>
        private string fullPath = "";

        /// <summary>
        /// Create symbol list from the full path of its file.
        /// </summary>
        /// <param name="symbolFullPath"></param>
        public SymbolList(string symbolFullPath)
        {
            // Only this constructor sets fullPath. The name is the file name without its
            // extension.
            FileInfo fi = new FileInfo(symbolFullPath);
            path = fi.DirectoryName;
            name = Path.GetFileNameWithoutExtension(symbolFullPath);
            fullPath = symbolFullPath;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name of the symbol list.</param>
        /// <param name="path">Path where the symbol list is located.</param>
        public SymbolList(string name, string path)
        {
            // FullPath stays empty for lists built with this constructor.
            this.name = name;
            this.path = path;
        }

        /// <summary>
        /// Name of symbol list.
        /// </summary>
        public string Name { 
            get { return name; }
            set { name = value; } 
        }

        /// <summary>
        /// Path where the symbol list is installed.
        /// </summary>
        public string InstallDirectory { get { return path; } }

        /// <summary>
        /// Full path of the symbol list file.
        /// </summary>
        public string FullPath { get { return fullPath; } }

        /// <summary>
        /// Discard all symbols and reload the symbol list from disk.
        /// </summary>
        public void ResetSymbols()
        {
            // loaded must be cleared, otherwise Load returns at once. Without a binary file, the
            // list stays empty.
            symbols.Clear();
            loaded = false;
            Load();
        }

        /// <summary>
        /// Obtain a symbol corresponding to a particular key. 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public IASymbol GetSymbol(string key)
        {
            // A missing key gets a default symbol that is stored in the list. Later lookups return
            // that same object, and the next Save writes it to disk.
            if (symbols.ContainsKey(key))
                return symbols[key];
            else
            {
                IASymbol dummySym = new IASymbol();
                dummySym.SymbolKey = key;
                symbols.Add(key, dummySym);
                return symbols[key];
            }

        }
        
        /// <summary>
        /// Loads the symbols in the symbol list.
        /// </summary>
        public void Load()
        {
            // Once loaded, Load does nothing. A missing file leaves the current symbols and keeps
            // loaded false.
            if (loaded)
                return;

            FileInfo fi = new FileInfo(path + "\\" + name + ".iasymbin");

            if (fi.Exists == false)
                return;

            Stream s = new FileStream(path + "\\" + name + ".iasymbin", FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(s);

            // File layout: an Int32 count followed by that many symbols, each read by IASymbol
            // from the same stream.
            int symNumber = br.ReadInt32();

            symbols = new Dictionary<string, IASymbol>();
            for (int i = 0; i < symNumber; i++)
            {
                IASymbol asym = new IASymbol(s);
                // Keys must be unique in the file, because Add throws on a duplicate.
                symbols.Add(asym.SymbolKey, asym);
            }
            loaded = true;
            s.Close();
            s.Dispose();
            br.Close();
        }

        /// <summary>
        /// Load symbols from old XML file
        /// </summary>
        public void LoadXml()
        {
            if (loaded)
                return;

            FileInfo fi = new FileInfo(path + "\\" + name + ".iasym");
            if (fi.Exists == false)
                return;

            XmlDocument xd = XmlHelper.Load(path + "\\" + name + ".iasym");
            // Each child element of the root holds one symbol.
            XmlNodeList allNodes = xd.DocumentElement.ChildNodes;
            symbols = new Dictionary<string, IASymbol>();
            for (int i = 0; i < allNodes.Count; i++)
            {
                IASymbol asym = new IASymbol(allNodes[i]);
                symbols.Add(asym.SymbolKey, asym);
            }

            loaded = true;
        }

        /// <summary>
        /// Save symbol list to disk using a new name.
        /// </summary>
        /// <param name="schemeName"></param>
        public void Save(string schemeName)
        {
            // This local shadows the field, so saving under a new name does not rename this list.
            string name = schemeName;
            FileStream fs = new FileStream(path + "\\" + name + ".iasymbin", FileMode.OpenOrCreate, FileAccess.Write);
            // Truncates an existing file so a shorter list leaves no old bytes behind.
            fs.SetLength(0);
            BinaryWriter bw = new BinaryWriter(fs);
            // Same layout as Load reads: the count first, then each symbol written straight to the
            // file stream.
            bw.Write(symbols.Count);
            foreach (var symbol in symbols)
            {
                symbol.Value.SaveData(fs);

            }
            bw.Close();
            fs.Close();
            fs.Dispose();
        }
        /// <summary>
        /// Same layout as the file. The caller owns the returned stream.
        /// </summary>
        public Stream GetAsStream()
        {
            Stream fs = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(symbols.Count);
            foreach (var symbol in symbols)
            {
                symbol.Value.SaveData(fs);

            }
            // Rewound so the reader starts at the count.
            fs.Position = 0;
            return fs;
        }

        /// <summary>
        /// Save symbol list to disk with same name.
        /// </summary>
        public void Save()
        {
            Save(name);
        }
    }
}

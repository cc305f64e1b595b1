/*
 * Describes one keyboard shortcut: the command it triggers, its test type, a default key, an
 * optional custom key and an optional Command of sub-commands. Keys are stored as strings and
 * converted through the GetKeys extension, and the custom key wins whenever it is non-empty. Save
 * writes the elements the XML constructor reads.
 */
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.XmlTools;
using System.Xml;

namespace ZALNERO.AUD.SettingsData
{
    public class ShortcutKey
    {
        public TestType KeyType { get; set; }
        public CommandIds Key { get; set; }
        public Command Keylist { get; set; }
        public string Value { get; set; }
        public string CustomValue { get; set; }
        public Keys GetDefaultShortcut
        {
            get { return Value.GetKeys(); }
            set { Value = value.ToString(); }
        }
        public Keys GetCustomShortcut
        {
            get { return CustomValue.GetKeys(); }
        }
        public Keys GetUsedShortcutKey
        {
            // For example, Value F1 with an empty or null CustomValue gives Keys.F1, and setting
            // CustomValue to F5 gives Keys.F5.
            get { return string.IsNullOrEmpty(CustomValue) ? Value.GetKeys() : CustomValue.GetKeys(); }
        }

        public ShortcutKey(XmlElement elm)
        {
            Value = XmlHelper.SelectSingleNode(elm, "Key").InnerText;
            KeyType = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(elm, "Test").InnerText);
            Key = (CommandIds)Enum.Parse(typeof(CommandIds), XmlHelper.SelectSingleNode(elm, "Command").InnerText);
            // CustomKey is optional; when it is absent, CustomValue stays null, which the getters
            // treat like an empty string.
            if (XmlHelper.SelectSingleNode(elm, "CustomKey") != null)
                CustomValue = XmlHelper.SelectSingleNode(elm, "CustomKey").InnerText;

            // Without a Commands element Keylist stays null, and Save handles that by writing an
            // empty Commands element.
            if (XmlHelper.SelectSingleNode(elm, "Commands") != null)
            {
                var cmds = XmlHelper.SelectNodes(elm, "Commands/SubCommand");
                var commandIds = new List<CommandIds>();
                foreach (XmlNode cmd in cmds)
                {
                    // Empty SubCommand elements are skipped so Enum.Parse never receives empty
                    // text; the Command constructor then sorts the ids.
                    if (cmd.InnerText != "")
                        commandIds.Add((CommandIds) Enum.Parse(typeof (CommandIds), cmd.InnerText));
                }
                Keylist = new Command(Key, commandIds.AsEnumerable());
            }
        }

        public ShortcutKey(Keys key, CommandIds commandId, TestType testType)
        {
            Key = commandId;
            Keylist = new Command(commandId);
            Value = key.ToString();
            KeyType = testType;
            // An empty CustomValue means no custom override, so GetUsedShortcutKey falls back to
            // Value.
            CustomValue = "";
        }
        public ShortcutKey(Keys key, CommandIds commandId, Command commandList, TestType testType)
        {
            Key = commandId;
            // The given Command is stored as is rather than copied, so changes made through either
            // reference are shared.
            Keylist = commandList;
            Value = key.ToString();
            KeyType = testType;
            CustomValue = "";
        }
        public void Save(XmlElement elm)
        {
            var sc = elm.AddElement("Shortcut");
            sc.AddElement("Command", Key.ToString());
            sc.AddElement("Key", Value);
            sc.AddElement("Test", KeyType.ToString());
            sc.AddElement("CustomKey", CustomValue);
            var commandsNode = sc.AddElement("Commands");
            if (Keylist != null)
            {
                foreach (var com in Keylist.Iterators)
                {
                    commandsNode.AddElement("SubCommand", com.ToString());
                }
            }
        }
    }
    public static class Ext
    {
        public static Keys GetKeys(this string s)
        {
            if (string.IsNullOrEmpty(s))
                return Keys.None;
            // Enum.Parse also accepts the comma-separated names that Keys.ToString produces for
            // modifier combinations, such as F1, Control, and throws on any unknown name.
            return (Keys)Enum.Parse(typeof(Keys), s);
        }
    }
}

/*
 * Pairs one command id with a set of other command ids that it cycles through. The set comes from
 * Iterator child elements or from a constructor argument. AddIterator and RemoveIterator keep it
 * free of duplicates and raise their events only when the set actually changes. GetNextIterator
 * walks the set round-robin, and both construction and SaveTo sort it by enum value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.SettingsData.KeyboardHandling
{
    public delegate void IteratorChagnedDelegate(CommandIds commandId);

    public class Command
    {
        private readonly CommandIds id;
        private IList<CommandIds> iterators;

        public Command(XmlElement root)
        {
            // Enum.Parse throws when the id attribute is not a CommandIds name, so construction
            // fails on such input.
            id = (CommandIds) System.Enum.Parse(typeof (CommandIds), root.GetAttribute("id"));
            iterators =
                XmlHelper.SelectNodes(root, "Iterator")
                    .Cast<XmlElement>()
                    .Select(xmlElement => (CommandIds) System.Enum.Parse(typeof (CommandIds), xmlElement.InnerText))
                    .OrderBy(n => n)
                    .ToList();
        }

        public Command(CommandIds id) : this(id, null)
        {
        }

        public Command(CommandIds id, IEnumerable<CommandIds> iterators)
        {
            this.id = id;
            this.iterators = iterators == null ? new List<CommandIds>() : iterators.OrderBy(n => n).ToList();
        }

        public CommandIds Id { get { return id; } }

        public IEnumerable<CommandIds> Iterators
        {
            get { return iterators; }
        }
       
        public void SaveTo(XmlElement root)
        {
            var saveElement = root.AddElement("Command");
            saveElement.AddAttribute("id", id.ToString()); 
            if (iterators != null)
            {
                // Re-sorting replaces the list, so ids appended by AddIterator move into enum
                // order and the cycle walked by GetNextIterator changes after a save.
                iterators = iterators.OrderBy(n => n).ToList();
                foreach (var iterator in iterators)
                {
 
                    saveElement.AddElement("Iterator", iterator.ToString());
                }
            }


        }

        public void AddIterator(CommandIds commandId)
        {
            if (iterators.Contains(commandId)) return;

            // Appended unsorted, so the new id comes last in the cycle until the next SaveTo.
            iterators.Add(commandId);

            if (IteratorAdded != null)
                IteratorAdded(commandId);
        }

        public void RemoveIterator(CommandIds commandId)
        {
            if (!iterators.Contains(commandId)) return;

            iterators.Remove(commandId);

            if (IteratorRemoved != null)
                IteratorRemoved(commandId);
        }

        public event IteratorChagnedDelegate IteratorAdded;
        public event IteratorChagnedDelegate IteratorRemoved;

        /// <summary>
        /// With [A, B, C], B gives C, C wraps to A and an unlisted id gives A; an empty list gives
        /// 0 cast to CommandIds.
        /// </summary>
        public CommandIds GetNextIterator(CommandIds commandId)
        {
            if (iterators.Count == 0) return 0;

            var commandIndex = iterators.IndexOf(commandId);
            if(commandIndex!=-1 && commandIndex!=(iterators.Count-1))
            {
                return iterators[commandIndex + 1];
            }
            return iterators[0];
        }

        public CommandIds GetNextIterator(CommandIds commandId, IEnumerable<CommandIds> availebelTypes)
        {
            // Intersect keeps the order of iterators and drops ids not in availebelTypes, so the
            // cycle skips unavailable commands and keeps the same wrap rules as the overload
            // above.
            var rel = iterators.Intersect(availebelTypes).ToList();
            if (rel.Count == 0)
                return 0;
            var commandIndex = rel.IndexOf(commandId);
            if (commandIndex != -1 && commandIndex != (rel.Count - 1))
            {
                return rel[commandIndex + 1];
            }
            return rel[0];
            
        }
    }
}

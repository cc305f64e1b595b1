/*
 * Edits a CombinedProtocol through a working copy of its name, test list and print template id.
 * Setting Master or calling UndoChanges loads the copy from the master. Add, Remove, the moves and
 * the setters change only the copy and set Changed, and Apply writes the copy back.
 * UpdateAddButton and UpdateItemList tell listeners to refresh after list changes.
 */
using System.Collections.Generic;
using ZALNERO.Titan.SuiteData;

namespace ZALNERO.Titan.Suite.Logic
{
    public class CombinedProtocolLogic : ICollectionLogic<CombinedProtocol, Test>
    {
        string workingName;
        bool changed;
        bool isNew;
        CombinedProtocol master;
        LinkedList<Test> workingProtocolList;
        string printTempletId;

        public CombinedProtocolLogic()
        {
            Master = null;
        }

        /// <summary>
        /// Any assignment clears IsNew and Changed. Null gives an empty name and list but keeps
        /// printTempletId and raises no events. A non-null master is copied and both update events
        /// are raised.
        /// </summary>
        public CombinedProtocol Master
        {
            get { return master; }
            set
            {
                isNew = false;
                changed = false;
                master = value;

                if (master == null)
                {
                    workingName = "";
                    workingProtocolList = new LinkedList<Test>();
                }
                else
                {
                    ReadFromMaster();
                    if (UpdateAddButton != null)
                        UpdateAddButton.Invoke();
                    if (UpdateItemList != null)
                        UpdateItemList.Invoke();
                }
            }
        }

        public string Name
        {
            get { return workingName; }
            set
            {
                if (workingName != value)
                {
                    workingName = value;
                    changed = true;
                }
            }
        }

        public bool IsNew
        {
            get { return isNew; }
            set { isNew = value; }
        }

        /// <summary>
        /// Can only be switched on; assigning false is ignored. Changed is cleared only by Master,
        /// Apply and ReadFromMaster.
        /// </summary>
        public bool Changed
        {
            get { return changed; }
            set
            {
                if (value)
                    changed = true;
            }
        }

        /// <summary>
        /// Only one test per module id is allowed: a test whose ModuleId is already in the list is
        /// refused, and so is null.
        /// </summary>
        public bool AddEnabled(Test item)
        {
            if (item == null)
                return false;
            foreach (Test protocol in workingProtocolList)
            {
                if (protocol.ModuleId == item.ModuleId)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Appends without checking module ids, so callers consult AddEnabled first.
        /// </summary>
        public void Add(Test item)
        {
            workingProtocolList.AddLast(item);
            changed = true;
            if (UpdateAddButton != null)
                UpdateAddButton.Invoke();
            if (UpdateItemList != null)
                UpdateItemList.Invoke();
        }

        public void Remove(Test item)
        {
            workingProtocolList.Remove(item);
            changed = true;
            if (UpdateAddButton != null)
                UpdateAddButton.Invoke();
            if (UpdateItemList != null)
                UpdateItemList.Invoke();
        }

        /// <summary>
        /// Find returns the first node equal to item, and nothing moves at the head or when the
        /// neighbour has the same ModuleId.
        /// </summary>
        public void MoveUp(Test item)
        {
            var currNode = workingProtocolList.Find(item);
            if (currNode == null)
                return;

            if (!CanMove(currNode, currNode.Previous))
                return;

            // Example: A,B,C with MoveUp(C) becomes A,C,B,C, and removing the original node leaves
            // A,C,B.
            workingProtocolList.AddBefore(currNode.Previous, item);
            workingProtocolList.Remove(currNode);
            changed = true;
            if (UpdateItemList != null)
                UpdateItemList.Invoke();
        }

        public void MoveDown(Test item)
        {
            var currNode = workingProtocolList.Find(item);
            if (currNode == null)
                return;

            if (!CanMove(currNode, currNode.Next))
                return;

            // Example: A,B,C with MoveDown(A) becomes A,B,A,C, and removing the original first
            // node leaves B,A,C.
            workingProtocolList.AddAfter(currNode.Next, item);
            workingProtocolList.Remove(currNode);
            changed = true;
            if (UpdateItemList != null)
                UpdateItemList.Invoke();
        }

        public bool CanMoveUp(Test item)
        {
            var currNode = workingProtocolList.Find(item);
            if (currNode == null)
                return false;

            return CanMove(currNode, currNode.Previous);
        }

        public bool CanMoveDown(Test item)
        {
            var currNode = workingProtocolList.Find(item);
            if (currNode == null)
                return false;

            return CanMove(currNode, currNode.Next);
        }

        /// <summary>
        /// The setter copies the given sequence into a new list and marks the copy as changed.
        /// </summary>
        public IEnumerable<Test> Items
        {
            get { return workingProtocolList; }
            set
            {
                workingProtocolList = new LinkedList<Test>(value);
                changed = true;
                if (UpdateAddButton != null)
                    UpdateAddButton.Invoke();
                if (UpdateItemList != null)
                    UpdateItemList.Invoke();
            }
        }

        public string PrintTempletId
        {
            get { return printTempletId; }
            set
            {
                if (printTempletId == value)
                    return;
                printTempletId = value;
                changed = true;
            }
        }

        /// <summary>
        /// Does nothing without a master. IsNew is left as it was.
        /// </summary>
        public void Apply()
        {
            if (master == null)
                return;
            changed = false;
            master.Name = workingName;
            // The Tests setter copies the working list, so later additions, removals and moves
            // here do not change the master.
            master.Tests = workingProtocolList;
            master.PrintTempletId = printTempletId;
        }

        /// <summary>
        /// Needs a non-null master, because ReadFromMaster reads its fields. It discards all
        /// working edits and clears Changed.
        /// </summary>
        public void UndoChanges()
        {
            ReadFromMaster();
            if (UpdateAddButton != null)
                UpdateAddButton.Invoke();
            if (UpdateItemList != null)
                UpdateItemList.Invoke();
        }


        public event UpdateDelegate UpdateAddButton;


        public event UpdateDelegate UpdateItemList;


        /// <summary>
        /// Refuses a missing neighbour (list end) and a neighbour with the same ModuleId.
        /// </summary>
        static bool CanMove(LinkedListNode<Test> node, LinkedListNode<Test> otherNode)
        {
            if (otherNode == null)
                return false;

            return node.Value.ModuleId != otherNode.Value.ModuleId;
        }

        /// <summary>
        /// The tests are copied into a new list, so edits here change this list and not the
        /// master's collection until Apply.
        /// </summary>
        void ReadFromMaster()
        {
            workingName = master.Name;
            workingProtocolList = new LinkedList<Test>(master.Tests);
            printTempletId = master.PrintTempletId;
            changed = false;
        }

    }
}

using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Logic
{
    /// <summary>
    /// Edits the items of a master object on a working copy: items are added, removed and moved,
    /// and Apply hands the working copy to the master.
    /// </summary>
    public interface ICollectionLogic<TMaster, TItem>
    {
        TMaster Master { get; set; }
        bool AddEnabled(TItem item);
        void Add(TItem item);
        void Remove(TItem item);
        void MoveUp(TItem item);
        void MoveDown(TItem item);
        bool CanMoveUp(TItem item);
        bool CanMoveDown(TItem item);
        IEnumerable<TItem> Items { get; set; }
        void Apply();
        void UndoChanges();
        event UpdateDelegate UpdateAddButton;
        event UpdateDelegate UpdateItemList;
    }
}
